/*
 * Creates a portset for a Controller or a VServer, or anything else implementing IHavePortset,
 * inside an undo group, then selects the new portset in the navigator's portset list. The name
 * comes from DetermineNewPortsetName for the scenario model. The editor's view-model factory
 * stores the view model it creates, so its Portset can be selected after the switch.
 */
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Building;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    public class AddPortsetCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return Navigator != null && parameter as IHavePortset != null;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            // Any IHavePortset parameter that is not a Controller is treated as a VServer here.
            var model = parameter is Controller ? (parameter as Controller).Model : (parameter as VServer).Model;
            PortsetDetailsViewModel portsetDetailsViewModel = null;
            var name = DetermineNewPortsetName.DeterminePortsetName(model as ScenarioModel);
            Navigator.SwitchToEditorWithNew<Portset, PortsetDetailsViewModel>(
                portset => portsetDetailsViewModel = new PortsetDetailsViewModel(portset, model as ScenarioModel),
                () => new Portset
                {
                    Name = name,
                    Controller = parameter as IHavePortset
                }
            );

            (Navigator as PortsetListViewModel).SelectedItem = (portsetDetailsViewModel).Portset;
        }

        protected override string GetOperationDescription(object parameter)
        {
            return "create portset";
        }
    }
}
