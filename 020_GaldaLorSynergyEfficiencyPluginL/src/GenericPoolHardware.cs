/*
 * Plain holder of one pool's sizing result: the pool itself plus its drive, shelf and
 * pool-dedicated storage system information.
 */
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    public class GenericPoolHardware : IPoolHardware
    {
		public GenericPoolHardware(StoragePool storagePool)
		{
			this.StoragePool = storagePool;
			
			// All three stay null until a caller assigns them, as
			// ExtractPoolHardwareFromSinglePoolSiteSolution does.
			this.ShelfInformation = null;
			this.DriveInformation = null;
			this.PoolDedicatedStorageSystemInformation = null;
		}

		public StoragePool StoragePool { get; private set; }

		public DriveAndShelfInformation ShelfInformation { get; set; }
		public DriveInformation DriveInformation { get; set; }
		public StorageSystemInformation PoolDedicatedStorageSystemInformation { get; set; }
    }
}
