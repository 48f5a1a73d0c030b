namespace GaldaLor.Synergy.Model.Building {

    /// <summary>
    /// I am an enumeration of the different types of PCI cards.
    /// </summary>
    public enum PCICardCategory {
        Network,
        DiskShelfAdapter,
        /// <summary>
        /// Any card that is neither a network card nor a disk-shelf adapter.
        /// </summary>
        Other,
    }
}
