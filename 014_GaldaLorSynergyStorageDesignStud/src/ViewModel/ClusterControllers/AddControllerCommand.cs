/*
 * Creates a new storage system on the largest bound platform for the chosen mode, names its
 * controllers and opens it in the editor through the navigator. The command parameter picks the
 * mode and target: a SevenModeSystems group gives a non-cluster-mode system, and anything else
 * gives cluster mode. A Cluster parameter becomes the target cluster. A cluster-mode system is
 * then attached to that cluster, to the model's first cluster, or to a new cluster when the model
 * has none. Everything runs inside the undo group that the base class opens.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
	using global::System;
	using global::System.Linq;

	using GaldaLor.Synergy.CommonMath;
	using GaldaLor.Synergy.Data;
	using static GaldaLor.Synergy.Data.DM;
	using GaldaLor.Synergy.Model.Building;
	using GaldaLor.Synergy.Model.Things;

	using global::System.Windows;

	public class AddControllerCommand : CommandWithUndoSupport
	{
		public static readonly DependencyProperty ScenarioModelProperty =
			DependencyProperty.Register("ScenarioModel", typeof(ScenarioModel), typeof(CommandWithUndoSupport),
										new UIPropertyMetadata(null));

		public ScenarioModel ScenarioModel
		{
			get { return (ScenarioModel)GetValue(ScenarioModelProperty); }
			set { SetValue(ScenarioModelProperty, value); }
		}

		public override bool CanExecute(object parameter)
		{
			return Navigator != null && ScenarioModel != null;
		}

		protected override void ExecuteInsideUndoGroup(object parameter)
		{
			var cluster = parameter as Cluster;
			// Only a SevenModeSystems parameter turns cluster mode off, so a null parameter or a
			// Cluster both give cluster mode.
			var isCMode = !(parameter is SevenModeSystems);
			// The three lambdas are the editor view model factory, the system factory and a
			// callback that selects the new system when the navigator is the controller list.
			Navigator.SwitchToEditorWithNew(s => new StorageSystemDetailsViewModel(s),
											() => CreateNewStandardSystem(ScenarioModel, isCMode, cluster),
											s =>
													{
														var controllerListViewModel = Navigator as ClusterControllerListViewModel;
														if (controllerListViewModel != null)
															controllerListViewModel.SelectedItem = s;
													});
		}

		private static StorageSystem CreateNewStandardSystem(ScenarioModel model, bool isCMode)
		{
			var platformOSPair = GaldaLorSupportedPlatform.FindLargestBoundPlatformOS(isCMode);
			var system = new StorageSystemBuilder().CreateSystem(model, platformOSPair).StorageSystem;

			DetermineControllerNames(model, system);

			// MetroCluster platforms also get an FCVI card and the required licenses, on top of
			// what the builder created.
			if (platformOSPair.PlatformModelRow.IsMetroCluster())
				new MetroClusterBuilder(system).WithFCVICard().WithRequiredLicenses();

			return system;
		}

		private static StorageSystem CreateNewStandardSystem(ScenarioModel model, bool isCMode, Cluster cluster)
		{
			var system = CreateNewStandardSystem(model, isCMode);

			// The check reads IsCMode from the built system rather than the flag, and a system
			// that is not cluster mode is returned without any cluster.
			if (system.IsCMode)
			{
				if (cluster == null)
					cluster = FoundClusterOrCreateOneIfNotFound(model);

				ClusterBuilder.AddStorageSystemToCluster(cluster, system);
			}
			
			return system;
		}

		private static void DetermineControllerNames(ScenarioModel model, StorageSystem system)
		{
			foreach (Controller ctrl in system.Controllers)
			{
				// DetermineControllerName is called once for each controller, so a pair of
				// controllers gets two separate calls against the same model.
				ctrl.Name = DetermineNewControllerName.DetermineControllerName(model);
			}
		}

		protected override string GetOperationDescription(object parameter)
		{
			return "create storage system";
		}

		/// <summary>
		/// Reuses the first existing cluster, and creates one only when the model's cluster list is
		/// empty.
		/// </summary>
		private static Cluster FoundClusterOrCreateOneIfNotFound(ScenarioModel model)
		{
			if (model.Clusters.Count == 0)
			{
				return ClusterBuilder.CreateCluster(model);
			}
			return model.Clusters.First();
		}
	}
}
