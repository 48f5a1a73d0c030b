/*
 * Shows an Ethernet port in a details editor. The constructor picks the title, adds a warning for
 * reserved ports, sets the port as the edited object and builds a LIF7ViewModel for it. The mode
 * flags read the storage system through the port's controller each time they are asked for.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class EthernetPortDetailsViewModel : NetworkViewModelBase
    {
        public EthernetPortDetailsViewModel(PhysicalNetworkPort port)
        {
            ObjectTitle = "Ethernet Port Details";
            // The default title is replaced and the warning is set only when the port type has the
            // Reserved flag; otherwise ReservedPortMessage stays null.
            if (port.Type.HasFlag(PortType.Reserved))
            {
                ObjectTitle = "Reserved Ethernet Port Details";
                ReservedPortMessage = "Port " + port.Name + " cannot be used for normal traffic.";
            }

            // Port must be assigned before the LIF7ViewModel is built, because that model is given
            // Port.
            EditingObject = Port = port;

            LIF7ViewModel = new LIF7ViewModel(Port);
        }

        //---------------------------------------------------------------------
        // UserControl: Makes a new view.
        //---------------------------------------------------------------------
        public override UserControl CreateView()
        {
            return new EthernetPortDetailsView();
        }

        public string ReservedPortMessage { get; private set; }

        public PhysicalNetworkPort Port { get; private set; }

        public LIF7ViewModel LIF7ViewModel { get; private set; }

        //---------------------------------------------------------------------
        // Convenience property to show or hide UI controls when in 7-Mode.
        //---------------------------------------------------------------------
        public bool IsSevenMode { get { return !IsCMode; } }

        /// <summary>
        /// The port's controller must be a Controller: the as cast turns any other type into null,
        /// and reading StorageSystem then throws.
        /// </summary>
        public bool IsCMode { get { return (Port.Controller as Controller).StorageSystem.IsCMode; } }
    }
}
