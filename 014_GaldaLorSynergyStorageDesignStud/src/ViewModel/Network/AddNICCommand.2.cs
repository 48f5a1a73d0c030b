/*
 * Adds a network card to a host and opens the card editor. The slot comes from
 * DetermineNewCardSlot and also names the card, so slot 3 gives "nic3". CreatePort then gives the
 * new card its ports.
 */
using System;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
	public class AddNICCommand : AddHostAdapterCommand
	{
		protected override void ExecuteInsideUndoGroup(object parameter)
		{
			Host host = parameter as Host;
			int slot = DetermineNewCardSlot.DetermineSlot(host);
			this.Navigator.SwitchToEditorWithNew<Card, HostAdapterDetailsViewModel>( card => new HostAdapterDetailsViewModel(card, host.Model as ScenarioModel), ()=>new Card{Controller = host, Slot = slot, Description = "nic" + slot}, card => CreatePort(card));
		}

		protected override string GetOperationDescription(object parameter)
		{
			return "add NIC to " + ((Host) parameter).Name;
		}

		protected override void CreatePort(Card card)
		{
			// The loop runs for i = 1 and 2, so each NIC gets two copper Ethernet ports with
			// identifiers "1" and "2". Each port points to the card through its Card property and
			// gets a new LIF7 as its Configuration.
			for (int i = 1; i <= 2; i++)
			{
				var port = new PhysicalNetworkPort {Card = card, Type = PortType.ETHERNET_copper, PortIdentifier = i.ToString()};
				port.Configuration = new LIF7();
			}
		}
	}
}
