/*
 * Deletes a virtual filer as an undoable command and accepts any VirtualFiler. If the navigator
 * had this filer selected, the editor is switched to nothing after the deletion.
 */
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    public class DeleteVFilerCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return parameter is VirtualFiler;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var vfiler = (VirtualFiler) parameter;
            // The selection is captured before Delete, so the comparison reflects the selection at
            // the start of the command.
            var selectedItem = (Navigator as VFilersNavigationViewModel).SelectedItem;
            vfiler.Delete();
            if(selectedItem != null && selectedItem is VirtualFiler && (selectedItem as VirtualFiler).Equals(vfiler))
            {
                Navigator.SwitchToEditor(null, false);
            }
        }

        protected override string GetOperationDescription(object parameter)
        {
            return string.Format("delete vfiler {0}", ((VirtualFiler)parameter).Name);
        }
    }
}
