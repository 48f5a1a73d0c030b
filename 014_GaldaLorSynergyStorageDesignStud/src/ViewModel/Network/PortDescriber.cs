/*
 * Builds the short text shown beside a physical port that says what the port connects to. The
 * constructor derives two indexes from the port's model. One holds cables that have this port at
 * either end and both ends set. The other holds stacks whose channel mappings include this port.
 * The constructor also registers as a weak listener on the cable index. CableDescription reads
 * both indexes on every get, and any change to the cable index raises PropertyChanged for
 * CableDescription so that bound views read it again.
 */
#region Using directives

using System;
using System.Collections.Specialized;
using System.Windows;
using System.Linq;
using System.ComponentModel;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;

#endregion Using directives

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class PortDescriber : IWeakEventListener, INotifyPropertyChanged
    {
        private readonly PhysicalPortBase port;
        private readonly IndexOf<BelongsToScenario> myCables;
        private readonly IndexOf<BelongsToScenario> myStacks;

        public event PropertyChangedEventHandler PropertyChanged;

        public PortDescriber( PhysicalPortBase port )
        {
            this.port = port;
            // The port field is assigned before these indexes are derived because both predicates
            // read it.
            myCables = port.Model.DeriveIndex<BelongsToScenario>( CableIsAttachedToMe, this );
            myStacks = port.Model.DeriveIndex<BelongsToScenario>( StackIsAttachedToMe, this );
            // CollectionChangedEventManager keeps this subscription weak, so the cable index does
            // not keep this describer alive.
            CollectionChangedEventManager.AddListener( myCables, this );
        }

        private bool CableIsAttachedToMe( BelongsToScenario member )
        {
            Cable cable = member as Cable;
            if ( cable != null )
            {
                // A cable counts when either end is this port. A cable from this port whose far
                // end is still unset is then excluded by the check below.
                if ( ( cable.Head == port ) || ( cable.Tail == port ) )
                {
                    return ( cable.Head != null ) && ( cable.Tail != null ); // Cable has to have both ends mapped to ensure no erroneous connections exist causing navigation issues
                }
            }
            return false;
        }

        private bool StackIsAttachedToMe( BelongsToScenario member )
        {
            Stack stack = member as Stack;
            if ( ( stack == null ) || !( port is PhysicalBlockPort ) )
            {
                return false;
            }
            // The type check above guarantees that this cast succeeds; any port that is not a
            // PhysicalBlockPort never matches a stack.
            return ( stack.AllChannelMappings.Values.Contains( (PhysicalBlockPort)port ) );
        }

        public string CableDescription
        {
            get
            {
                // With no cable, the text reports a stack mapping if there is one, and otherwise
                // returns null so nothing is shown. More than one cable gives " MULTIPLE".
                if ( myCables.Count == 0 )
                {
                    if ( myStacks.Count > 0 )
                    {
                        return " Mapped to Stack";
                    }
                    return null;
                }
                if ( myCables.Count > 1 )
                {
                    return " MULTIPLE";
                }
                Cable cable = (Cable)myCables.First();
                PhysicalPortBase other = ( cable.Head == port ) ? cable.Tail : cable.Head;

                if ( other == null )
                {
                    return " LOOSE";
                }

                string portAddress = string.Empty;

                if ( ( !string.IsNullOrEmpty( other.Address ) && ( other.Address != other.DefaultAddress ) ) )
                {
                    portAddress = other.Address;
                }
                else if ( other.Configuration != null && !string.IsNullOrEmpty( other.Configuration.IPAddress ) )
                {
                    portAddress = other.Configuration.IPAddress; //display IP Address for iSCSI, FCoE port, Name looks confusing
                }
                else
                {
                    portAddress = other.Name;
                }
                string portType = GetCableCategoryDescription( port, other );
                portType = portType.Length > 0 ? string.Format( "({0})", portType ) : string.Empty;

                // Example: a switch-to-switch cable to port 3 on controller sw2 gives "  sw2:3
                // (ISL)". When there is no category, the text ends in a trailing space.
                return string.Format( "  {0}:{1} {2}", other.Controller.Name, portAddress, portType );
            }
        }

        /// <summary>
        /// Each check is symmetric, so argument order does not matter, but check order does. A
        /// cable between two switches is reported as ISL even when one of its ends has the
        /// FCAssisted flag.
        /// </summary>
        private static string GetCableCategoryDescription( PhysicalPortBase tail, PhysicalPortBase head )
        {
            // ISL
            if ( ( tail.Controller is Switch ) && ( head.Controller is Switch ) )
            {
                return "ISL";
            }
            // FC-VI
            if ( tail.Type.HasFlag( GaldaLor.Synergy.CommonMath.PortType.FCVI ) || head.Type.HasFlag( GaldaLor.Synergy.CommonMath.PortType.FCVI ) )
            {
                return "FCVI";
            }
            if ( ( tail.Controller is Bridge ) && ( head.Controller is Bridge ) )
            {
                return "Bridge";
            }
            return string.Empty;
        }

        /// <summary>
        /// Any collection change on the cable index, whatever its kind, raises the notification.
        /// Returning true tells the weak event manager that the event was handled.
        /// </summary>
        bool IWeakEventListener.ReceiveWeakEvent( Type managerType, object sender, EventArgs e )
        {
            if ( PropertyChanged != null )
            {
                PropertyChanged( this, new PropertyChangedEventArgs( "CableDescription" ) );
            }
            return true;
        }
    }
}
