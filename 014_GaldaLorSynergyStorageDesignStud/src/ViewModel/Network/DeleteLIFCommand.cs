using System;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    // Summary:
    //      Delete the specified logical interface
    public class DeleteLIFCommand : CommandWithUndoSupport
    {
        /// <summary>
        /// returns CanExecute value
        /// Returns true if there is a navigator and the parameter is LIF; otherwise, false
        /// </summary>
        /// <param name="parameter">an object that is used as an input to enable or disable command execution for logical interface</param>
        /// <returns>bool value specifying whether logical interface can be removed from a port/returns false otherwise</returns>
        public override bool CanExecute(object parameter)
        {
            // Requiring a navigator here matters because Execute reads the selection from it.
            return Navigator != null && parameter is LIF;
        }

        /// <summary>
        /// Deletes LIF
        /// when "Delete LIF" is selected from expander context menu
        /// </summary>
        /// <param name="parameter"></param>
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            LIF lif = parameter as LIF;

            object source = null;
            // LIFs are deleted from either the home port mapping view or the vserver mapping view.
            if (Navigator is HomePortMappingViewModel)
            {
                source = (Navigator as  HomePortMappingViewModel).SelectedItem;
            }
            else
            {
                // Any navigator that is not a HomePortMappingViewModel is taken to be a
                // VServerMappingViewModel.
                source = (Navigator as VServerMappingViewModel).SelectedItem;
            }
            
            // The selection must be captured before this delete, which can change it.
            lif.Delete();

            // The editor closes only when the deleted LIF is the selected item.
            if (source != null && ((source as LIF) != null && ((LIF)source).Equals(lif)))
            {
                Navigator.SwitchToEditor(null, false, null);
            }
        }

        /// <summary>
        /// This gets the description for the action menu 
        /// </summary>
        /// <param name="parameter">LIF instance</param>
        /// <returns>delete lif [LIF name]</returns>
        protected override string GetOperationDescription(object parameter)
        {
            return string.Format("delete lif {0}",
                    ((LIF) parameter).Name);
        }
    }

}
