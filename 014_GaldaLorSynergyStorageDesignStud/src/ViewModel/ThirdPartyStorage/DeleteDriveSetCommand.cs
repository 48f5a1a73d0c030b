/*
 * Undoable command that deletes the ThirdPartyDriveSet passed as its parameter, under a fixed
 * description.
 */
using System;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ThirdPartyStorage
{
    public class DeleteDriveSetCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return parameter is ThirdPartyDriveSet;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            (parameter as ThirdPartyDriveSet).Delete();
        }

        protected override string GetOperationDescription(object parameter)
        {
            // String.Format with no arguments returns the text unchanged, so the description does
            // not say which drive set was deleted.
            return String.Format("delete third party drive set");
        }
    }
}
