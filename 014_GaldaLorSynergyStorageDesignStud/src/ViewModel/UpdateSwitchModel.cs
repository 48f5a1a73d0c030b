using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using System.Linq;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
    public class UpdateSwitchModel
    {
        private Switch swtch;
        private SwitchBuilder builder;

        /// <summary>
        /// The builder is tied to this switch at construction, so one instance serves one switch
        /// only.
        /// </summary>
        public UpdateSwitchModel(Switch swtch )
        {
            this.swtch = swtch;
            this.builder = new SwitchBuilder(swtch);
        }

        public void Update( SwitchRow switchModel )
        {
            swtch.SwitchModel = switchModel;
            swtch.Manufacturer = switchModel.Manufacturer;
            // The start index depends on the manufacturer, so it is taken from the new model
            // before ports are compared.
            var startIdx = SwitchBuilder.DeterminePortStartIndex( switchModel.Manufacturer );

            // if the switch type changes
            if( swtch.Type != SwitchBuilder.DetermineSwitchType(switchModel) )
            {
                // A change of switch type drops every card above slot 0 and rebuilds the embedded
                // ports, then returns early, so the port updates and slot trimming below do not
                // run.
                swtch.Type = SwitchBuilder.DetermineSwitchType(switchModel);
                swtch.Cards.Where( c => c.Slot > 0 ).DeleteAll();
                builder.WithEmbeddedPort();

                return;
            }

            Card embdedModule = swtch.Cards.Where(c => c.Slot == 0).FirstOrDefault();
            if( embdedModule == null )
            {
                // When there is no slot-0 card, a new embedded module is built instead of existing
                // ports being adjusted.
                builder.WithEmbeddedPort();
            }
            else
            {
                // these are proposed port count
                int FCPortCount = switchModel.FCPortCount;
                int EthPortCount = switchModel.EthPortCount;

                UpdateEmbeddedPorts( embdedModule, startIdx, FCPortCount, PortType.FibreChannel );
                // Ethernet ports are kept as FCOE type, on the same card and with the same start
                // index as the FC ports.
                UpdateEmbeddedPorts( embdedModule, startIdx, EthPortCount, PortType.CNAPort );
            }
            UpdateSwitchModule();
        }

        // update existing port with new port info
        // after this method, the module must have count( FCPortCount ) of FC ports, with index starting from startIdx
        //                    the module must have count( EthPortCount ) of Eth ports, with index starting from startIdx
        private void UpdateEmbeddedPorts( Card card, int startIdx, int requiredPortCount, PortType porttype )
        {
            // get rid of the port whose index is not in the range
            // [startIdx, ..., startIdx+requiredPortCount-1]
            foreach (var p in card.Ports.Where( p => p.Type == porttype ).ToList())
            {
                // PortIdentifier must be numeric, or int.Parse throws. The upper bound is
                // startIdx+count-1. Example: start 1, count 8 keeps 1..8; start 0,
                // count 8 keeps 0..7.
                if( int.Parse( p.PortIdentifier ) < startIdx || int.Parse( p.PortIdentifier ) > startIdx + requiredPortCount - 1 )
                {
                    // The list is copied first because deleting a port changes card.Ports while it
                    // is being walked.
                    p.Delete();
                }
            }

            // fill the port index so that it starts from startIdx, and keep the size of the range;
            // which is [startIdx, ..., startIdx+requiredPortCount-1]
            foreach( int idx in Enumerable.Range( startIdx, requiredPortCount ) )
            {
                // Only missing identifiers are added, so ports that already exist are left as they
                // are.
                if( ! card.Ports.Where( p => p.Type == porttype && p.PortIdentifier == idx.ToString() ).Any() )
                {
                    if( porttype == PortType.FibreChannel )
                    {
                        var p = new PhysicalBlockPort();
                        p.Card = card;
                        p.Type = porttype;
                        p.PortIdentifier = idx.ToString();
                    }
                    else if( porttype == PortType.CNAPort )
                    {
                        var p = new PhysicalNetworkPort();
                        p.Card = card;
                        p.Type = porttype;
                        p.PortIdentifier = idx.ToString();
                    }
                }
            }
        }

        private void UpdateSwitchModule()
        {
            // Cards in slots beyond the new model's modular slot count are removed. The list is
            // copied first because Delete changes the collection.
            var gc = swtch.Cards.Where(c => c.Slot > swtch.SwitchModel.ModularSlotCount);
            foreach (var c in gc.ToList())
            {
                c.Delete();
            }
        }

    }
}
