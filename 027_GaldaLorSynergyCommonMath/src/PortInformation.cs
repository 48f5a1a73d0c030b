namespace GaldaLor.Synergy.CommonMath
{
    /// <summary>
    /// One port as the catalogue describes it: its ONTAP label (e.g. "e0a", "0b"), its type and
    /// its speed in Gb/s (0 when the catalogue does not say). Builders turn these into model ports.
    /// </summary>
    public class PortInformation
    {
        public string Identifier { get; set; }

        public PortType Type { get; set; }

        public decimal Speed { get; set; }
    }
}
