/*
 * Creates a cluster for a scenario model inside an undo group and hands it to the navigator, which
 * opens it in the editor through a cluster details view model.
 */
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    /// <summary>
    /// Command that creates a new cluster in a scenario model and opens it in the editor.
    /// </summary>
    public class AddClusterCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return Navigator != null;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            // The lambdas capture sdc; a parameter that is not a ScenarioModel reaches
            // CreateCluster as null.
            ScenarioModel sdc = parameter as ScenarioModel;
            
            Navigator.SwitchToEditorWithNew<Cluster, ClusterDetailsViewModel>(
                (Cluster c) => { return new ClusterDetailsViewModel(c); },
                () => { return ClusterBuilder.CreateCluster(sdc); });
        }

        protected override string GetOperationDescription(object parameter)
        {
            return "create cluster";
        }
    }
}
