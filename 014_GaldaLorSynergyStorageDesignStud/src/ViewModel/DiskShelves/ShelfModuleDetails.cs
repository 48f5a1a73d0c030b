/*
 * Describes one row in the shelf module grid, tied to a single channel property of a Stack such as
 * ChannelAIn. GetStackChannelDetails looks up the mapped port by that property name, and Name and
 * BridgeFCPorts are both computed from that port. A weak listener on that one Stack property
 * raises change notifications for Name and BridgeFCPorts, so the grid refreshes when the channel
 * is remapped.
 */
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.Aspects;

// ReSharper disable AssignNullToNotNullAttribute
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    [AutoNotifyPropertyChanged]
    public partial class ShelfModuleDetails : IWeakEventListener, IHaveOnPropertyChangedMethod
    {
        #region Properties
        
        //Grid Layout Column Group 1

        public string Module { get; set; }
        
        //Grid Layout Column Group 2
        public string PortType { get; set; }

        public string ShelfModuleDescription {
            get { return string.Format("{0} Module {1} Port - ", Module, PortType); } 
        }
        
        //Grid Layout Column Group 3
        public string Name
        {
            get
            {
                var physicalBlockPort = GetStackChannelDetails();
                // For example, Module "A", PortType "In" and a port "P0" on controller "B1" give
                // "A Module In Port - B1: P0".
                if (physicalBlockPort != null) return string.Format("{0} Module {1} Port - {2}: {3}", Module, PortType, physicalBlockPort.Controller.Name, physicalBlockPort.Name);

                // With no mapped port, this returns the same text as ShelfModuleDescription.
                return string.Format("{0} Module {1} Port - ", Module, PortType);
            }
        }

        public string StackPropertyName { get; private set; }

        public Stack Stack { get; private set; }

        #endregion Properties

        #region Constructor

        //Constructor
        public ShelfModuleDetails(Stack stack, string stackPropertyName)
        {
            Stack = stack;
            StackPropertyName = stackPropertyName;
            // The listener is filtered to StackPropertyName, so changes to other Stack properties
            // do not refresh this row.
            PropertyChangedEventManager.AddListener(Stack, this, StackPropertyName);
        }

        #endregion Constructor

        #region ARL Helper Methods

        public PhysicalBlockPort GetStackChannelDetails()
        {
            // The name must match one of the four strings exactly. Any other value returns null,
            // so Name falls back to the bare description and BridgeFCPorts returns null.
            switch (StackPropertyName)
            {
                case "ChannelAIn":
                    return Stack.ChannelAIn;
                case "ChannelAOut":
                    return Stack.ChannelAOut;
                case "ChannelBIn":
                    return Stack.ChannelBIn;
                case "ChannelBOut":
                    return Stack.ChannelBOut;
                default:
                    return null;
            }
        }

        //Property that helps determine whether we're an IN port or OUT Port
        //We only want to display FC Ports if we're an IN port - strictly presentation logic
        public string PortDescription
        {
            // The comparison is case-sensitive, so any value other than exactly "In" gives
            // "Out/Circle". A null PortType throws.
            get { return PortType.Equals("In") ? "In/Square" : "Out/Circle"; }
        }

        public ObservableCollection<PhysicalPortBase> BridgeFCPorts
        {
            get
            {
                // Ports are listed only when the mapped port's controller is a Bridge. Each read
                // builds a new collection.
                if (GetStackChannelDetails() != null && GetStackChannelDetails().Controller is Bridge)
                {
                    var controller = GetStackChannelDetails().Controller as Bridge;
                    // Collects Fibre Channel ports from all of the bridge's cards and orders them
                    // by name.
                    var portResults = from card in controller.Cards
                        from port in card.Ports
                        where port.Type == CommonMath.PortType.FibreChannel
                        select port;

                    var sortedResults = portResults.OrderBy(p => p.Name);
                    return new ObservableCollection<PhysicalPortBase>(sortedResults);
                }
                return null;
            }
        }

        /// <summary>
        /// The event details are not inspected: every notification raises both properties and
        /// reports the event as handled.
        /// </summary>
        public bool ReceiveWeakEvent(System.Type managerType, object sender, System.EventArgs e)
        {
            OnPropertyChanged("Name");
            OnPropertyChanged("BridgeFCPorts");
            return true;
        }

        #endregion ARL Helper Methods
    }
}
