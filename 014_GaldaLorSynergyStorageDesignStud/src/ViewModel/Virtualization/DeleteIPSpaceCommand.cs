/*
 * Deletes an IP space as an undoable command, allowed only while it has no ports and no virtual
 * filers. If the VFilers navigator had this IP space selected, the editor is then switched to
 * nothing so that it no longer shows the deleted object.
 */
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    public class DeleteIPSpaceCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            if(parameter is IPSpace)
            {
                var ipSpace = parameter as IPSpace;
                return (ipSpace.Ports.Count == 0) && ipSpace.VirtualFilers.Count == 0;
            }
            return false;
        }


        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var ipSpace = (IPSpace) parameter;
            // The selection is read before Delete, so the check below uses the selection as it
            // stood when the command began.
            var selectedItem = (Navigator as VFilersNavigationViewModel).SelectedItem;
            ipSpace.Delete();
            if (selectedItem !=null && selectedItem is IPSpace && (selectedItem as IPSpace).Equals(ipSpace))
            {
                Navigator.SwitchToEditor(null, false);
            }
        }

        protected override string GetOperationDescription(object parameter)
        {
            return string.Format("delete ipSpace {0}", ((IPSpace)parameter).Name);
        }
    }
}
