/*
 * Undoable command that opens the editor on a new third-party drive set belonging to the array
 * passed as the parameter.
 */
using System;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ThirdPartyStorage
{
    public class AddDriveSetCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return parameter is ThirdPartyArray;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            Navigator.SwitchToEditorWithNew<ThirdPartyDriveSet, ThirdPartyDriveSetViewModel>(
                thirdPartyDriveSet => new ThirdPartyDriveSetViewModel(thirdPartyDriveSet),
                () => new ThirdPartyDriveSet() { Array = parameter as ThirdPartyArray });
        }

        protected override string GetOperationDescription(object parameter)
        {
            return "create drive set";
        }
    }
}
