/*
 * Undoable command that deletes the ThirdPartyArray passed as its parameter, with a description
 * that includes the array's name.
 */
using System;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ThirdPartyStorage
{
    public class DeleteArrayCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter)
        {
            return parameter is ThirdPartyArray;
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            (parameter as ThirdPartyArray).Delete();
        }

        protected override string GetOperationDescription(object parameter)
        {
            // The direct cast throws if the parameter is not a ThirdPartyArray, whereas CanExecute
            // just returns false.
            return String.Format("delete array {0}", ((ThirdPartyArray)parameter).Name);
        }
    }
}
