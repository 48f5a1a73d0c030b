using System;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Hosts;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    // Summary:
    //      Delete the specified adapter
    public class DeleteAdapterCommand : CommandWithUndoSupport 
    {
        /// <summary>
        /// returns CanExecute value
        /// Returns true if parameter is an adapter card; otherwise, false
        /// </summary>
        /// <param name="parameter">an object that is used as an input to enable or disable command execution for adapter</param>
        /// <returns>bool value specifying whether adapter can be deleted/returns false otherwise</returns>
        public override bool CanExecute(object parameter)
        {
            return parameter is Card;
        }

        /// <summary>
        /// deletes adapter
        /// when "Delete Adapter" is selected from expander context menu
        /// </summary>
        /// <param name="parameter"></param>
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            // CanExecute guarantees a Card, so this cast does not fail when the command runs
            // through the normal path.
            Card card = (Card) parameter;
            object source = null;
            // Adapters are deleted from either the host list or a host's adapter list, and each
            // exposes its own SelectedItem.
            if (Navigator is HostListViewModel)
            {
                source = (Navigator as HostListViewModel).SelectedItem;
            }
            else
            {
                // Any navigator that is not a HostListViewModel is assumed to be a
                // HostNetworkAdaptersViewModel.
                source = (Navigator as HostNetworkAdaptersViewModel).SelectedItem;
            }
            
            // The selection read above has to happen before this delete, since the delete can
            // clear or change it.
            card.Delete();

            // The editor closes only if the deleted card was the selected item.
            if (source != null && ((source as Card) != null && ((Card)source).Equals(card)))
            {
                Navigator.SwitchToEditor(null, false, null);
            }
        }

        /// <summary>
        /// This gets the description for the action menu 
        /// </summary>
        /// <param name="parameter">adapter instance</param>
        /// <returns>delete adapter [card Description]</returns>
        protected override string GetOperationDescription(object parameter)
        {
            return string.Format("delete adapter {0}",
                    ((Card) parameter).Description);
        }
    }
}
