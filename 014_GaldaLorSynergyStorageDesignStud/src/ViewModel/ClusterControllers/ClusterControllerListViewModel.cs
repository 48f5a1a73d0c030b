/*
 * Backs the cluster and controller navigation tree. Picking an item opens its editor and records
 * the selection as tree state. Completing a drag of storage systems onto a cluster joins them to
 * it, and ClusterBuilder makes each change on the parent navigation's ScenarioModel.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using Telerik.Windows.Controls.DragDrop;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
	[AutoNotifyPropertyChanged]
	public class ClusterControllerListViewModel : BaseNavigationViewModel
	{
		private readonly ScenarioModel model;
		private object selectedItem;
		private ComposableCommand dragCommand;
		private ComposableCommand dropCommand;

		public ComposableCommand DragCommand
		{
			get { return dragCommand; }

			private set { dragCommand = value; }
		}

		public ComposableCommand DropCommand
		{
			get { return dropCommand; }

			private set { dropCommand = value; }
		}

		public ClusterControllerListViewModel(IControlOverallNavigation parentViewModel) : base(parentViewModel)
		{
			model = parentViewModel.ScenarioModel;
			DragCommand = new ComposableCommand(param => DragSystem(param));
			DropCommand = new ComposableCommand(param => DropSystem(param));
		}

		/// <summary>
		/// Nothing changes until DragStatus is DropComplete; earlier drag statuses pass through
		/// untouched.
		/// </summary>
		private void DropSystem(object param)
		{
			var dragDropParameter = param as DragDropParameter;

			// DraggedItem is treated as a collection, and OfType keeps only its StorageSystem
			// members, so other dragged objects are ignored.
			var storageSystems = dragDropParameter.DraggedItem is IEnumerable<object> ? (dragDropParameter.DraggedItem as IEnumerable<object>).OfType<StorageSystem>() : null;

			Cluster targerCluster = null;
			if (dragDropParameter.DroppedItem is Cluster)
			{
				targerCluster = dragDropParameter.DroppedItem as Cluster;
			}
			else if (dragDropParameter.DroppedItem is StorageSystem)
			{
				// Dropping onto a controller targets the cluster it belongs to; any other drop
				// target leaves targerCluster null.
				targerCluster = (dragDropParameter.DroppedItem as StorageSystem).Cluster;
			}
			if (dragDropParameter.DragStatus == DragStatus.DropComplete)
			{
				if (storageSystems != null)
				{
					storageSystems.ToList().ForEach(system =>
 						{
						var dragStorageSystemCluster = system.Cluster;
						// A clustered system moves to the target cluster, or leaves its own
						// cluster when there is no target. For example, dropping a clustered
						// controller onto the seven-mode group leaves the target null and removes
						// it.
						bool dropFlag = targerCluster != null ? true : false;
						
						if (dragStorageSystemCluster != null)
						{
							if (dropFlag)
							{
								ClusterBuilder.AddStorageSystemToCluster(targerCluster, system);
							}
							else
							{
								ClusterBuilder.RemoveStorageSystemFromCluster(dragStorageSystemCluster, system);
							}
						}
						else
						{
							// An unclustered system joins a cluster only if IsCMode is true;
							// otherwise the drop has no effect.
							if (system.IsCMode)
							{
								if (dropFlag)
								{
									ClusterBuilder.AddStorageSystemToCluster(targerCluster, system);
								}
							}
						}
					});
				}
			}
		}

		private void DragSystem(object param)
		{
		}

		public ScenarioModel ScenarioModel
		{
			get { return model; }
		}

		public object SelectedItem
		{
			get { return selectedItem; }
			set { SetSelectedItemAndSwitchToEditor(value); }
		}

		/// <summary>
		/// A null value clears the editor only when the current selection is not a StorageSystem
		/// with a Model. A Cluster or StorageSystem opens its own detail editor.
		/// </summary>
		private void SetSelectedItemAndSwitchToEditor(object value)
		{
			if (value == null)
			{
				var storageSystem = SelectedItem as StorageSystem;
				if (storageSystem == null || storageSystem.Model == null)
				{
					SwitchToEditor(null, false);
				}
				else
				{
					// return because user is most likely being thrown back out by a
					// previously cancelled call to set which is causing an infinite
					// loop.  this sort of thing happens when messing with the selected
					// item within a callback to SelectionChanged which is an issue in
					// WPF Ribbon (frequently)
					return;
				}
			}

			if (value is Cluster)
			{
				SwitchToEditor(new ClusterDetailsViewModel(value as Cluster), false);
			}
			else if (value is StorageSystem)
			{
				SwitchToEditor(new StorageSystemDetailsViewModel(value as StorageSystem), false);
			}
			else if (value is SevenModeSystems || value is UnClusteredClusterModeSystems)
			{
				// The grouping nodes for seven-mode and unclustered cluster-mode systems have no
				// editor.
				SwitchToEditor(null, false);
			}

			// Values that match no branch above are still stored, registered under the
			// Cluster/Controller key and kept as PreservedState, and the current editor stays
			// open.
			selectedItem = value;
			MainViewModel.RegisterTreeViewState("Cluster/Controller", value);
			PreservedState = value;
		}

		public override UserControl CreateView()
		{
			return new ClusterControllerListView();
		}
		
		protected override UserControl CreateWelcomeView()
		{
			return new ClusterControllerWelcomeView();
		}

		public override void SwitchToEditorWindow(object selectedObject)
		{
			SetSelectedItemAndSwitchToEditor(selectedObject);
		}

		public override object ConvertToApplicableSelection(object foreign)
		{
			// Selections from other navigation views are mapped to a cluster or storage system
			// before use.
			return NavigationSelectionConverter.ConvertToClusterOrStorageSystem(foreign);
		}		
	}
}
