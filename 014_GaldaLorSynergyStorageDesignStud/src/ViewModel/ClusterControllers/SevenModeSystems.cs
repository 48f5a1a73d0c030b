/*
 * Holds a storage system collection under its own type, so that AddControllerCommand can tell it
 * apart: when passed as the parameter, the new system is created with cluster mode off.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
	using GaldaLor.Synergy.Core.ModelSupport;
	using GaldaLor.Synergy.Model.Things;

	public class SevenModeSystems
	{
		public INotifiableCollection<StorageSystem> StorageSystems { get; private set; }

		public SevenModeSystems(INotifiableCollection<StorageSystem> systems)
		{
			StorageSystems = systems;
		}
	}
}
