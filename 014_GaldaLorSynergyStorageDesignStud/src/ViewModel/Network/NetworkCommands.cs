/*
 * Undoable delete commands for hosts, adapters, LIFs, VIFs or interface groups, and VLANs. Each
 * command accepts only its own item type in CanExecute. Inside the undo group it reads the
 * navigator's selected item, deletes the item, and then calls SwitchToEditor(null, false, null)
 * when the deleted item was the selection, so the editor is not left showing a deleted object.
 * Each command also builds a text such as "delete host h1" from the item.
 */
using GaldaLor.Synergy.Core;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Hosts;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class DeleteHostCommand : CommandWithUndoSupport
    {

        public override bool CanExecute( object parameter )
        {
            return ( parameter is Host );
        }

        protected override void ExecuteInsideUndoGroup( object parameter )
        {
            Host host = (Host)parameter;
            // The selection is read before Delete so that the comparison uses the selection as it
            // stood when the command ran. This command reads the navigator as a HostListViewModel.
            object oldSelection = ( Navigator as GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Hosts.HostListViewModel ).SelectedItem;
            host.Delete();
            // The editor is cleared only when the deleted host itself was selected; deleting
            // another host leaves the editor as it is.
            if ( ( oldSelection != null ) && ( oldSelection is Host ) && ( ( oldSelection as Host ).Equals( host ) ) )
            {
                Navigator.SwitchToEditor( null, false, null );
            }
        }

        protected override string GetOperationDescription( object parameter )
        {
            return string.Format( "delete host {0}", ( (Host)parameter ).Name );
        }
    }

    public class DeleteAdapterCommand : CommandWithUndoSupport
    {
        public override bool CanExecute( object parameter )
        {
            return ( parameter is Card );
        }

        protected override void ExecuteInsideUndoGroup( object parameter )
        {
            Card card = (Card)parameter;
            object oldSelection = null;
            // Adapters can be deleted from the host list or from the network adapters view. Any
            // navigator that is not a HostListViewModel is read as a HostNetworkAdaptersViewModel.
            if ( Navigator is HostListViewModel )
            {
                oldSelection = ( Navigator as GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Hosts.HostListViewModel ).SelectedItem;
            }
            else
            {
                oldSelection = ( Navigator as HostNetworkAdaptersViewModel ).SelectedItem;
            }
            card.Delete();
            if ( ( oldSelection != null ) && ( oldSelection is Card ) && ( ( oldSelection as Card ).Equals( card ) ) )
            {
                Navigator.SwitchToEditor( null, false, null );
            }
        }

        protected override string GetOperationDescription( object parameter )
        {
            // The adapter is labelled by its Description rather than by a name.
            return string.Format( "delete adapter {0}", ( (Card)parameter ).Description );
        }
    }

    public class DeleteLIFCommand : CommandWithUndoSupport
    {
        public override bool CanExecute( object parameter )
        {
            return ( ( Navigator != null ) && ( parameter is LIF ) );
        }

        protected override void ExecuteInsideUndoGroup( object parameter )
        {
            LIF lif = ( parameter as LIF );
            object oldSelection = null;
            // LIFs are deleted from either HomePortMappingViewModel or VServerMappingViewModel.
            // Any other navigator is read as a VServerMappingViewModel.
            if ( Navigator is HomePortMappingViewModel )
            {
                oldSelection = ( Navigator as HomePortMappingViewModel ).SelectedItem;
            }
            else
            {
                oldSelection = ( Navigator as VServerMappingViewModel ).SelectedItem;
            }

            lif.Delete();

            if ( ( oldSelection != null ) && ( oldSelection is LIF ) && ( ( oldSelection as LIF ).Equals( lif ) ) )
            {
                Navigator.SwitchToEditor( null, false, null );
            }
        }

        protected override string GetOperationDescription( object parameter )
        {
            return string.Format( "delete lif {0}", ( (LIF)parameter ).Name );
        }

    }

    public class DeleteVIFCommand : CommandWithUndoSupport
    {
        public override bool CanExecute( object parameter )
        {
            return ( ( Navigator != null ) && ( ( parameter is VIF ) || ( parameter is InterfaceGroup ) ) );
        }

        protected override void ExecuteInsideUndoGroup( object parameter )
        {
            // VIFs and interface groups share this command and are both held as PortBase, so one
            // Delete call serves either.
            PortBase port = null;
            if ( parameter is VIF )
            {
                port = parameter as VIF;
            }
            else
            {
                port = parameter as InterfaceGroup;
            }
            object oldSelection = ( Navigator as ControllerPortsNavigationViewModel ).SelectedItem;

            port.Delete();

            if ( oldSelection != null )
            {
                // The selection is compared under its own type, so a selected VIF matches only a
                // deleted VIF and a selected interface group matches only a deleted interface
                // group.
                bool wasVIF = ( oldSelection is VIF ) && ( oldSelection as VIF ).Equals( port );
                bool wasIG = ( oldSelection is InterfaceGroup ) && ( oldSelection as InterfaceGroup ).Equals( port );
                if ( ( wasVIF ) || ( wasIG ) )
                {
                    Navigator.SwitchToEditor( null, false, null );
                }
            }
        }

        protected override string GetOperationDescription( object parameter )
        {
            // The text names the kind of port that was deleted, for example "delete VIF v1" or
            // "delete Interface Group g1".
            return parameter is VIF
                ? string.Format( "delete VIF {0}", ( (VIF)parameter ).Name )
                : string.Format( "delete Interface Group {0}", ( (InterfaceGroup)parameter ).Name );
        }

    }

    public class DeleteVLANCommand : CommandWithUndoSupport
    {
        public override bool CanExecute( object parameter )
        {
            return ( ( Navigator != null ) && ( parameter is VLAN ) );
        }

        protected override void ExecuteInsideUndoGroup( object parameter )
        {
            VLAN vlan = ( parameter as VLAN );

            // VLANs are deleted from the same navigation as VIFs and interface groups, so the
            // navigator is read as a ControllerPortsNavigationViewModel.
            object oldSelection = ( Navigator as ControllerPortsNavigationViewModel ).SelectedItem;

            vlan.Delete();

            if ( ( oldSelection != null ) && ( oldSelection is VLAN ) && ( ( oldSelection as VLAN ).Equals( vlan ) ) )
            {
                Navigator.SwitchToEditor( null, false, null );
            }
        }

        protected override string GetOperationDescription( object parameter )
        {
            return string.Format( "delete VLAN {0}", ( (VLAN)parameter ).Name );
        }

    }
}
