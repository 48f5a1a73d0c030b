using System;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Hosts;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    // Summary:
    //      Delete the specified host
    public class DeleteHostCommand : CommandWithUndoSupport 
    {
        /// <summary>
        /// returns CanExecute value
        /// Returns true if parameter is a host; otherwise, false
        /// </summary>
        /// <param name="parameter">an object that is used as an input to enable or disable command execution for host</param>
        /// <returns>bool value specifying whether host can be deleted/returns false otherwise</returns>
        public override bool CanExecute(object parameter)
        {
            // Only the runtime type is checked; the navigator is not, although Execute relies on
            // it.
            return parameter is Host;
        }

        /// <summary>
        /// Deletes Host
        /// when "Delete Host" is selected from expander context menu
        /// </summary>
        /// <param name="parameter"></param>
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var host = (Host)parameter;

            // The selection is captured before the delete because deleting may change what the
            // list reports as selected.
            object source = (Navigator as HostListViewModel).SelectedItem;
            // Deletion runs inside the undo group, so undoing it restores the host.
            host.Delete();

            // The editor is closed only when the deleted host was the one being edited; deleting
            // any other host leaves the open editor in place.
            if (source != null && ((source as Host) != null && ((Host)source).Equals(host)))
            {
                // Closing the editor keeps it from showing an object that no longer exists in the
                // model.
                Navigator.SwitchToEditor(null, false, null);
            }
        }

        /// <summary>
        /// This gets the description for the action menu 
        /// </summary>
        /// <param name="parameter">Host instance</param>
        /// <returns>delete host [Host Name]</returns>
        protected override string GetOperationDescription(object parameter)
        {
            return string.Format("delete host {0}",
                    ((Host)parameter).Name);
        }
    }
}
