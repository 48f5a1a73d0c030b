/*
 * An undoable command that adds one more Fibre Channel port to a host bus adapter card on a host.
 * CanExecute limits it to the last port of its type on such a card. Execution creates the new port
 * on the same card and an "fcp" initiator for the card's host that uses the new port as its
 * address.
 */
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class AddPortToAdapterCommand : CommandWithUndoSupport
    {

        public override bool CanExecute(object parameter)
        {
            var port = parameter as PhysicalPortBase;
            // The description test is case-sensitive and needs lowercase "hba". Ports are counted
            // by exact runtime type. With three ports of that type, the third is enabled. With
            // four, or on the first of three, the command is disabled.
            return port != null &&
                port.Card != null && port.Card.Description != null &&
                port.Card.Description.Contains("hba") &&
                port.Card.Controller is Host &&
                port.Card.Ports.Where(p => p.GetType() == port.GetType()).Count() < 4 &&
                                port.Card.Ports.Where(p => p.GetType() == port.GetType()).LastOrDefault() == port;
        }


        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var port = (PhysicalPortBase)parameter;
            var newPort = new PhysicalBlockPort { Card = port.Card, Type = PortType.FibreChannel, PortIdentifier = port.ToString() };
            AttachInitiatorToPort(port.Card, newPort, "fcp");
        }

        /// <summary>
        /// Host is null when the card's controller is not a Host.
        /// </summary>
        protected void AttachInitiatorToPort(Card card, IHaveAddress p, string protocol)
        {
            var initiator = new Initiator() { Host = card.Controller as Host, AddressProvider = p, Protocol = protocol };
        }

        protected override string GetOperationDescription(object parameter)
        {
            return string.Format("add port {0}", ((PhysicalPortBase)parameter).PortIdentifier);
        }
    }
}
