/*
 * Undoable command that deletes a ThirdPartyDrive, the type the LUN editor works on, under a fixed
 * description.
 */
using System;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ThirdPartyStorage
{
    public class DeleteLUNCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            // Any ThirdPartyDrive qualifies; unlike adding a LUN, no storage system is required.
            return parameter is ThirdPartyDrive;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            (parameter as ThirdPartyDrive).Delete();
        }

        protected override string GetOperationDescription(object parameter)
        {
            return String.Format("delete third party drive");
        }
    }
}
