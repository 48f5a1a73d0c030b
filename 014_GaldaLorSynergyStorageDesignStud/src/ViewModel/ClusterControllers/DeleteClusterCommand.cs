/*
 * Deletes a cluster inside one undo group, after first detaching each of its storage systems
 * through ClusterBuilder so the systems are not left pointing at the deleted cluster.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
	using System.Linq;

	using GaldaLor.Synergy.Core.ModelSupport;
	using GaldaLor.Synergy.Model.Building;
	using GaldaLor.Synergy.Model.Things;

	public class DeleteClusterCommand : CommandWithUndoSupport
	{
		public override bool CanExecute(object parameter)
		{
			return parameter is Cluster;
		}

		/// <summary>
		/// The list is copied with ToList before the loop, so the removals cannot change the
		/// sequence being enumerated.
		/// </summary>
		protected override void ExecuteInsideUndoGroup(object parameter)
		{
			((Cluster) parameter).StorageSystems.ToList().ForEach(
				system => ClusterBuilder.RemoveStorageSystemFromCluster((Cluster) parameter, system));

			((Cluster) parameter).Delete();
		}

		protected override string GetOperationDescription(object parameter)
		{
			return string.Format("delete cluster {0}", ((Cluster) parameter).Name);
		}
	}
}
