/*
 * Adds an HBA card to a host as one undoable step, like the CNA command but with the description
 * "hba" plus the slot and fibre-channel ports only.
 */
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class AddHBACommand : AddHostAdapterCommand
    {   
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            // The slot, the controller and the scenario model all come from this Host, so the
            // parameter must be one.
            var host = parameter as Host;
            var slot = DetermineNewCardSlot.DetermineSlot(host);

            // With slot 1, the new card is described as "hba1".
            Navigator.SwitchToEditorWithNew(card => new HostAdapterDetailsViewModel(card, host.Model as ScenarioModel),
                () => new Card() { Controller = host, Slot = slot, Description = "hba" + slot },
                CreatePort
                );
        }

        protected override string GetOperationDescription(object parameter)
        {
            return string.Format("add HBA to {0}", (parameter as Host).Name);
        }

        protected override void CreatePort(Card card)
        {
            // Makes two ports, with identifiers "1" and "2", and attaches an "fcp" initiator to
            // each.
            for (int i = 1; i <= 2; i++)
            {
                var blockPort = new PhysicalBlockPort {Card = card, Type = PortType.FibreChannel, PortIdentifier = i.ToString()};
                AttachInitiatorToPort(card, blockPort, "fcp");
            } 
        }
    }
}
