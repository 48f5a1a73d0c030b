/*
 * Adds a network interface card to a host the same way the CNA and HBA commands do: the slot from
 * DetermineSlot names the card "nic" plus that number, and CreatePort is handed to the navigator
 * with the card factory.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class AddNICCommand : AddHostAdapterCommand
    {
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var host = parameter as Host;
            int slot = Model.Things.DetermineNewCardSlot.DetermineSlot(host);
            Navigator.SwitchToEditorWithNew<Card, HostAdapterDetailsViewModel>(
                card => new HostAdapterDetailsViewModel(card, host.Model as ScenarioModel),
                () => new Card { Controller = host, Slot = slot, Description = string.Format("{0}{1}", "nic", slot) },
                CreatePort);
        }

        protected override string GetOperationDescription(object parameter)
        {
            return string.Format("add NIC to {0}", (parameter as Host).Name);
        }

        protected override void CreatePort(Card card)
        {
            // Add ports - two network ports
            for (int i = 1; i <= 2; i++)
            {
                PhysicalNetworkPort physicalPort = new PhysicalNetworkPort { Card = card, Type = CommonMath.PortType.Ethernet, PortIdentifier = i.ToString() };
                // Both Ethernet ports, "1" and "2", get their own new LIF7 object; no initiator
                // ports are made for a NIC.
                physicalPort.Configuration = new LIF7();
            }
        }
    }
}
