using System;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    // Summary:
    //      Delete the specified vif or interface group
    public class DeleteVIFCommand : CommandWithUndoSupport 
    {
        /// <summary>
        /// returns CanExecute value
        /// Returns true if there is a navigator and the parameter is VIF or Interface Group; otherwise, false
        /// </summary>
        /// <param name="parameter">an object that is used as an input to enable or disable command execution for VIF</param>
        /// <returns>bool value specifying whether VIF can be removed from a port/returns false otherwise</returns>
        public override bool CanExecute(object parameter)
        {
            // Interface groups share this command with VIFs, so every branch below has to cover
            // both types.
            return Navigator != null && (parameter is VIF || parameter is InterfaceGroup);
        }

        /// <summary>
        /// Deletes VIF or Interface Group
        /// when "Delete VIF" is selected from expander context menu
        /// </summary>
        /// <param name="parameter"></param>
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            PortBase port = null;
            // Both types are handled through their PortBase base so a single Delete call serves
            // either one.
            if (parameter is VIF)
            {
                port = parameter as VIF;
            }
            else
            {
                port = parameter as InterfaceGroup;
            }
            // The navigator must be a ControllerPortsNavigationViewModel when either type is
            // deleted.
            object source = (Navigator as ControllerPortsNavigationViewModel).SelectedItem;
            // The selection is taken before this delete because deleting the port can change it.
            port.Delete();

            if (source != null)
            {
                // The selected item is compared by its own type, so a VIF selection never matches
                // a deleted interface group, and the reverse.
                if (source is VIF && ((source as VIF) != null && ((VIF)source).Equals(port)))
                {
                    Navigator.SwitchToEditor(null, false, null);
                }
                else if (source is InterfaceGroup && ((source as InterfaceGroup) != null && ((InterfaceGroup)source).Equals(port)))
                {
                    Navigator.SwitchToEditor(null, false, null);
                }

            }
        }

        /// <summary>
        /// This gets the description for the action menu 
        /// </summary>
        /// <param name="parameter">VIF instance</param>
        /// <returns>delete VIF/Interface Group [Port name]</returns>
        protected override string GetOperationDescription(object parameter)
        {
            // Anything that is not a VIF is treated as an InterfaceGroup, matching what CanExecute
            // allows.
            if (parameter is VIF)
            {
                return string.Format("delete VIF {0}",
                        ((VIF)parameter).Name);
            }
            else
            {
                return string.Format("delete Interface Group {0}",
                        ((InterfaceGroup)parameter).Name);
            }
        }
    }

}
