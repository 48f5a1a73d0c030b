/*
 * Adds a converged adapter card to a host. ExecuteInsideUndoGroup gets a slot from DetermineSlot
 * and gives the navigator a factory for a Card named "cna" plus that slot. It also passes
 * CreatePort alongside the factory so the new card receives its ports. The editor is a
 * HostAdapterDetailsViewModel tied to the host's ScenarioModel.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class AddCNACommand : AddHostAdapterCommand
    {
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var host = parameter as Host;
            // The slot is computed once, before the factory runs, and the factory captures it, so
            // Slot and Description agree: with slot 3 the card is described as "cna3".
            int slot = Model.Things.DetermineNewCardSlot.DetermineSlot(host);
            Navigator.SwitchToEditorWithNew<Card, HostAdapterDetailsViewModel>(
                card => new HostAdapterDetailsViewModel(card, host.Model as ScenarioModel),
                () => new Card { Controller = host, Slot = slot, Description = string.Format("{0}{1}", "cna", slot) },
                CreatePort);
        }

        protected override string GetOperationDescription(object parameter)
        {
            return string.Format("add CNA to {0}", (parameter as Host).Name);
        }

        /// <summary>
        /// Each loop pass makes one port of each kind, so the card ends with FCP ports "1" and "2"
        /// and Ethernet ports "1" and "2".
        /// </summary>
        protected override void CreatePort(Card card)
        {
            // Add ports - two initiators and two network ports
            for (int i = 1; i <= 2; i++)
            {
                // Initiator port
                PhysicalBlockPort blockPort = new PhysicalBlockPort { Card = card, Type = CommonMath.PortType.FibreChannel, PortIdentifier = i.ToString() };
                AttachInitiatorToPort(card, blockPort, "fcp");

                // Network port
                PhysicalNetworkPort physicalPort = new PhysicalNetworkPort { Card = card, Type = CommonMath.PortType.Ethernet, PortIdentifier = i.ToString() };
                // Each network port gets its own new LIF7 object; the Card initializer is the only
                // link from port to card set here.
                physicalPort.Configuration = new LIF7();
            }
        }
    }
}
