/*
 * Holds a storage system collection under its own type. Given to AddControllerCommand, it is
 * neither a Cluster nor SevenModeSystems, so the new system is cluster mode and joins the first
 * cluster or a new one.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
	using GaldaLor.Synergy.Core.ModelSupport;
	using GaldaLor.Synergy.Model.Things;

	public class UnClusteredClusterModeSystems
	{
		public INotifiableCollection<StorageSystem> StorageSystems { get; private set; }

		public UnClusteredClusterModeSystems(INotifiableCollection<StorageSystem> systems)
		{
			StorageSystems = systems;
		}
	}
}
