using System;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    // Summary:
    //      Delete the specified vlan
    public class DeleteVLANCommand : CommandWithUndoSupport
    {
        /// <summary>
        /// returns CanExecute value
        /// Returns true if there is a navigator and the parameter is VLAN; otherwise, false
        /// </summary>
        /// <param name="parameter">an object that is used as an input to enable or disable command execution for VLAN</param>
        /// <returns>bool value specifying whether VLAN can be removed from a port/returns false otherwise</returns>
        public override bool CanExecute(object parameter)
        {
            // The navigator check protects the SelectedItem read in Execute.
            return Navigator != null && parameter is VLAN;
        }

        /// <summary>
        /// Deletes VLAN
        /// when "Delete VLAN" is selected from expander context menu
        /// </summary>
        /// <param name="parameter"></param>
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            VLAN vlan = parameter as VLAN;

            // VLAN deletion expects a ControllerPortsNavigationViewModel navigator.
            object source = (Navigator as ControllerPortsNavigationViewModel).SelectedItem;
            // The selection is taken before deleting because the delete can alter it.
            vlan.Delete();

            // The editor closes only when the deleted VLAN is the one selected.
            if (source != null && ((source as VLAN) != null && ((VLAN)source).Equals(vlan)))
            {
                Navigator.SwitchToEditor(null, false, null);
            }
        }

        /// <summary>
        /// This gets the description for the action menu 
        /// </summary>
        /// <param name="parameter">VLAN instance</param>
        /// <returns>delete VLAN [VLAN name]</returns>
        protected override string GetOperationDescription(object parameter)
        {
            return string.Format("delete VLAN {0}",
                    ((VLAN) parameter).Name);
        }
    }

}
