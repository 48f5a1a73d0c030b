namespace GaldaLor.Synergy.Data
{
    /// <summary>
    /// What a storage initiator card offers shelves: how it connects and how many ports it has.
    /// </summary>
    public class InitiatorDetails
    {
        public ShelfConnectionType ShelfConnectionType { get; set; }

        public int PortCount { get; set; }
    }
}
