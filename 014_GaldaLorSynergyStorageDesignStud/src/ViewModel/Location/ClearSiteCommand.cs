/*
 * An undoable command that detaches a site member from its site by setting its Site to null. It is
 * enabled only for an IBelongToSite that currently has a site.
 */
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Location 
{
    public class ClearSiteCommand : CommandWithUndoSupport
    {
        public override bool CanExecute(object parameter) {
            var s = parameter as IBelongToSite;
            return s != null && s.Site != null;
        }

        /// <summary>
        /// There is no null check here, so this relies on CanExecute having accepted the parameter.
        /// </summary>
        protected override void ExecuteInsideUndoGroup(object parameter) {
            var s = parameter as IBelongToSite;
            s.Site = null;
        }

        protected override string GetOperationDescription(object parameter) {
            return string.Format("clear {0} Site", parameter);
        }
    }
}
