namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    /// <summary>
    /// An interface for classes who store information about the hardware required to satisfy requirements
    /// for Drive, Shelf, and Storage System information for a given Site and Pool type.
    /// </summary>
    public interface IPoolHardware
    {
        /// <summary>
        /// Gets the pool type.
        /// </summary>
        StoragePool StoragePool { get; }

        /// <summary>
        /// Gets of the hardware required to support the performance/capacity requirements.
        /// </summary>
        DriveAndShelfInformation ShelfInformation { get; }

        /// <summary>
        /// Gets the hardware required to support the performance/capacity requirements.
        /// </summary>
        DriveInformation DriveInformation { get; }

        /// <summary>
        /// Gets the hardware required to support the performance/capacity requirements.
        /// </summary>
        StorageSystemInformation PoolDedicatedStorageSystemInformation { get; }
    }
}
