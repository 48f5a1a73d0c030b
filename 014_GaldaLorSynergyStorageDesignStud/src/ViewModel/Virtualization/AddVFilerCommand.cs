/*
 * Opens an editor on a new virtual filer created from a Controller, an IPSpace or an
 * IPSpaceZeroRepresentative, inside an undo group. The controller is taken directly or from the IP
 * space object. The IP space is kept only when the parameter is itself an IPSpace, so a zero
 * representative yields a filer with a controller but a null IPSpace.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.StorageDesignStudio.Interface.Aspects;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    [UndoRedoSupport]
    public class AddVFilerCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return (Navigator != null
                && (parameter is Controller || parameter is IPSpace || parameter is IPSpaceZeroRepresentative));
        }

        [UndoRedo]
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            Controller controller = null;
            if (parameter is Controller)
            {
                controller = parameter as Controller;
            }
            else if (parameter is IPSpace)
            {
                controller = (parameter as IPSpace).Controller;
            }
            else if (parameter is IPSpaceZeroRepresentative)
            {
                controller = (parameter as IPSpaceZeroRepresentative).Controller;
            }

            IPSpace ipspace = parameter is IPSpace ? (parameter as IPSpace) : null;

            // The filer starts with an empty name, and nothing here assigns a default one.
            string vfilerName = string.Empty;
            Navigator.SwitchToEditorWithNew<VirtualFiler, VFilerDetailsViewModel>(
                vFiler => new VFilerDetailsViewModel(vFiler),
                () => new VirtualFiler { Name = vfilerName, Controller = controller, IPSpace = ipspace });
        }

        protected override string GetOperationDescription(object parameter)
        {
            return "create vFiler";
        }
    }
}
