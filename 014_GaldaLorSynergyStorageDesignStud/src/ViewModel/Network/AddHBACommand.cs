/*
 * Adds a Fibre Channel host bus adapter card to a host by the same steps as the CNA command. The
 * slot from DetermineSlot names the card "hba" plus that number, and CreatePort is handed to the
 * navigator with the card factory so the new card gets its ports.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class AddHBACommand : AddHostAdapterCommand
    {
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            var host = parameter as Host;
            int slot = Model.Things.DetermineNewCardSlot.DetermineSlot(host);
            Navigator.SwitchToEditorWithNew<Card, HostAdapterDetailsViewModel>(
                card => new HostAdapterDetailsViewModel(card, host.Model as ScenarioModel),
                () => new Card { Controller = host, Slot = slot, Description = string.Format("{0}{1}", "hba", slot) },
                CreatePort);
        }

        protected override string GetOperationDescription(object parameter)
        {
            return string.Format("add HBA to {0}", (parameter as Host).Name);
        }

        /// <summary>
        /// Unlike the CNA and NIC variants, only FCP initiator ports are made here, identified "1"
        /// and "2", with no network ports.
        /// </summary>
        protected override void CreatePort(Card card)
        {
            // Add ports - two initiators
            for (int i = 1; i <= 2; i++)
            {
                // Initiator port
                PhysicalBlockPort blockPort = new PhysicalBlockPort { Card = card, Type = CommonMath.PortType.FibreChannel, PortIdentifier = i.ToString() };
                AttachInitiatorToPort(card, blockPort, "fcp");
            }
        }
    }
}
