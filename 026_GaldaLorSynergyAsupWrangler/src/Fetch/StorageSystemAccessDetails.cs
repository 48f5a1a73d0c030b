namespace GaldaLor.Synergy.Asup.Fetch
{
    /// <summary>
    /// How to reach one live storage system: host, credentials and transport (HTTP or HTTPS);
    /// NodeName names one node of a clustered system.
    /// </summary>
    public class StorageSystemAccessDetails
    {
        public string HostName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Transport { get; set; }
        public bool ClusterMode { get; set; }
        public string NodeName { get; set; }
    }
}
