/*
 * Builds cables between physical ports, checks whether two ports may be cabled, and deletes cables
 * from a scenario model. The model is enumerated as a plain IEnumerable and filtered down to its
 * Cable items.
 */
namespace GaldaLor.Synergy.Model.Building
{
    using System.Collections;
    using System.Linq;
    using Core.ModelSupport;
    using Core.ViewModelSupport;
    using GaldaLor.Synergy.Model.Things;

    public class CableBuilder
    {
        public ScenarioModel Model { get; private set; }

        public CableBuilder(ScenarioModel model)
        {
            this.Model = model;
        }

        public static Cable BuildCable(PhysicalPortBase headPort, PhysicalPortBase tailPort)
        {
            return new Cable() { Head = headPort, Tail = tailPort };
        }

        public static bool CanMakeCable(PhysicalPortBase headPort, PhysicalPortBase tailPort)
        {
            // Only a network-to-block pairing in either direction is refused; any other pair
            // passes, including null ports, because "is" is false for null.
            if ((headPort is PhysicalNetworkPort && tailPort is PhysicalBlockPort) ||
                (tailPort is PhysicalNetworkPort && headPort is PhysicalBlockPort))
            {
                return false;
            }

            return true;
        }

        public void DeleteCompetingCables(PhysicalPortBase tailPort, PhysicalPortBase headPort)
        {
            // This covers any cable that touches either port at either end, so both ports are
            // freed before a new cable joins them.
            var competitors = from cable in ((IEnumerable)this.Model).OfType<Cable>()
                              where cable.Tail == tailPort || cable.Tail == headPort
                              || cable.Head == headPort || cable.Head == tailPort
                              select cable;

            competitors.DeleteAll();
        }

        public void UnMapPort(PhysicalPortBase port)
        {
            var unneeded = from c in ((IEnumerable)this.Model).OfType<Cable>()
                           where c.Head == port || c.Tail == port
                           select c;
            // Every cable with this port at its head or tail is deleted.
            unneeded.DeleteAll();
        }
    }
}
