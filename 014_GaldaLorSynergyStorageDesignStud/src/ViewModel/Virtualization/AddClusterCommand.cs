/*
 * Opens the editor on a newly built cluster for a scenario model, inside an undo group. CanExecute
 * only checks that a Navigator exists. ExecuteInsideUndoGroup casts the parameter to ScenarioModel
 * and passes the Navigator a view-model factory and a creation delegate, so CreateCluster runs
 * when the navigator asks for the new item. CreateCluster takes a name from the model and ties
 * both the cluster and its ManagementLIF to that same model.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Validation;
using GaldaLor.Synergy.StorageDesignStudio.Interface.Aspects;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    [UndoRedoSupport]
    public class AddClusterCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return Navigator != null;
        }

        [UndoRedo]
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            ScenarioModel model = parameter as ScenarioModel;
            Navigator.SwitchToEditorWithNew<Cluster, ClusterDetailsViewModel>(c => new ClusterDetailsViewModel(c),
                () => CreateCluster(model));
        }

        protected override string GetOperationDescription(object parameter)
        {
            return "create cluster";
        }

        private Cluster CreateCluster(ScenarioModel model)
        {
            string clusterName = DetermineNewClusterName.DetermineClusterName(model);

            Cluster cluster = new Cluster
            {
                Model = model,
                Name = clusterName,
                ManagementLIF = 
                {
                    Model = model
                }
            };

            return cluster;
        }
    }
}
