/*
 * Detaches a storage system from its cluster as one undoable command. CanExecute admits only a
 * StorageSystem in C-mode that has a cluster. The execute and description overrides then cast the
 * parameter and read its Cluster with no further checks, relying on that gate.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    using GaldaLor.Synergy.Model.Building;
    using GaldaLor.Synergy.Model.Things;

    public class RemoveFromClusterCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            var system = parameter as StorageSystem;
            // A null parameter or one that is not a StorageSystem gives false rather than an
            // exception.
            return system != null && system.IsCMode && system.Cluster != null;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var cluster = ((StorageSystem)parameter).Cluster;
            ClusterBuilder.RemoveStorageSystemFromCluster(cluster, (StorageSystem)parameter);
        }

        protected override string GetOperationDescription(object parameter)
        {
            var system = (StorageSystem)parameter;
            return string.Format("remove storage system {0} from cluster {1}", system.StorageSystemName, system.Cluster.Name);
        }
    }
}
