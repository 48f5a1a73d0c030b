/*
 * Opens an editor on a new IP space bound to the Controller passed as the parameter, inside an
 * undo group. The Navigator gets three delegates: a factory for the details view model, a creation
 * delegate that builds the IP space, and a third delegate that applies the same name and
 * controller to a given IP space.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.StorageDesignStudio.Interface.Aspects;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    [UndoRedoSupport]
    public class AddIPSpaceCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return (Navigator != null
                && parameter is Controller);
        }

        [UndoRedo]
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            Controller controller = parameter as Controller;
            // Every new IP space starts with this fixed name, and no uniqueness check is made
            // here.
            string ipSpaceName = "ipspace1";
            Navigator.SwitchToEditorWithNew<IPSpace, IPSpaceDetailsViewModel>(
                ipSpace => new IPSpaceDetailsViewModel(ipSpace),
                () => new IPSpace { Name = ipSpaceName, Controller = controller },
                ipSpace =>
                {
                    ipSpace.Name = ipSpaceName;
                    ipSpace.Controller = controller;
                });
        }

        protected override string GetOperationDescription(object parameter)
        {
            return "create IpSpace";
        }
    }
}
