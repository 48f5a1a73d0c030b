/*
 * Adds a CNA card to a host as one undoable step: it picks a slot, opens the editor on a new Card
 * described as "cna" plus that slot, and hands CreatePort to the navigator to build the card's
 * ports.
 */
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class AddCNACommand : AddHostAdapterCommand
    {   
        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            // The parameter must be a Host, since the card's controller, its slot and the scenario
            // model all come from it.
            var host = parameter as Host;
            var slot = DetermineNewCardSlot.DetermineSlot(host);

            // The first lambda builds the details view model against the host's scenario model,
            // and the second creates the card, so slot 2 gives the description "cna2".
            Navigator.SwitchToEditorWithNew(card => new HostAdapterDetailsViewModel(card, host.Model as ScenarioModel),
                () => new Card() { Controller = host, Slot = slot, Description = "cna" + slot },
                CreatePort
                );
        }

        protected override string GetOperationDescription(object parameter)
        {
            return string.Format("add CNA to {0}", (parameter as Host).Name);
        }

        protected override void CreatePort(Card card)
        {
            // Port identifiers are "1" and "2", and each fibre-channel port gets an "fcp"
            // initiator through the base class.
            for (int i = 1; i <= 2; i++)
            {
                        var blockPort = new PhysicalBlockPort { Card = card, Type = PortType.FibreChannel, PortIdentifier = i.ToString() };
                        AttachInitiatorToPort(card, blockPort, "fcp");
                
                        var ciscoPort = new PhysicalNetworkPort
                            {
                                Card = card, 
                                Type = PortType.Ethernet,
                                PortIdentifier = i.ToString(),
                                Configuration = new LIF7()
                            };
            } 
        }
    }
}
