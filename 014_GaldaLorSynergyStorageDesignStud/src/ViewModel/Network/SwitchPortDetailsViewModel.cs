/*
 * Backs the details panel for one switch port. The constructor finds the cable whose Head is that
 * port. The port name, host name and address shown for the far end are then read from that cable's
 * Tail. The header texts switch between Fibre Channel and Ethernet wording by the port's type. The
 * cable lookup runs only once, so a cable added or removed later does not show until a new view
 * model is built.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network;

using Aspects = GaldaLor.Synergy.Core.Aspects; 

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    [Core.Aspects.AutoNotifyPropertyChanged()]
    public class SwitchPortDetailsViewModel : NetworkViewModelBase
    {
        ScenarioModel scenarioModel;
        PhysicalPortBase port;
        Cable attachedCable;

        public SwitchPortDetailsViewModel(PhysicalPortBase port, ScenarioModel scenarioModel)
            : base()
        {
            ObjectTitle = "Switch Port Details";
            EditingObject = this.port = port;
            this.scenarioModel = scenarioModel;

            // FirstOrDefault keeps only the first matching cable, and leaves null when the port
            // has no cable; the Tail-based properties below then return empty strings.
            this.attachedCable = 
                (from c in this.scenarioModel.OfType<Cable>() where c.Head == port select c).FirstOrDefault();
        }

        #region DependedProperties
        
        public String Header
        {
            get
            {
                // Any type value other than exactly Ethernet is labelled as FC here, so a combined
                // flag value that includes Ethernet still gets the FC wording.
                if (port.Type != CommonMath.PortType.Ethernet)
                    return "FC Port Identity";

                else return "Ethernet Port Identity";
            }
        }

        public String AddressHeader
        {
            get
            {
                if (port.Type != CommonMath.PortType.Ethernet)
                    return "WWPN";

                else return "IP Address";
            }
        }

        public String InterfaceName { get { return port.Name; } }

        public String SwitchName
        {
            get
            {
                // The as-cast yields null when the port's controller is not a Switch.
                var controller = (port.Controller as Switch);
                return controller.Name;
            }
        }

        public String PortName
        {
            get
            {
                if (attachedCable != null)
                    return attachedCable.Tail.Name;

                return String.Empty;
            }
        }

        public String HostName
        {
            get
            {
                // Goes from the Tail port to its card and then to that card's controller, so this
                // names the device at the far end of the cable, not the switch.
                if (attachedCable != null)
                    return attachedCable.Tail.Card.Controller.Name;

                return String.Empty;
            }
        }

        public String Address
        {
            get
            {
                if (attachedCable != null)
                    return attachedCable.Tail.Address;

                return String.Empty;
            }
        }
        #endregion DependedProperties

        /// <summary>
        /// Each call returns a new view instance.
        /// </summary>
        public override UserControl CreateView()
        {
            return new SwitchPortDetailsView();
        }
    }
}
