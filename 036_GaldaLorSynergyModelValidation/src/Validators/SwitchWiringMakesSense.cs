/*
 * Checks the cabling of a switch, but only when its storage system is a fabric MetroCluster. The
 * controller checks require the switch to be cabled to at least one controller, require those
 * controllers to be on the switch's site, and require at least one of them to belong to the
 * switch's own system. The link check then requires a cable to a switch on another site. Each
 * failed check adds an error.
 */
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// switch wiring makes sense
    /// </summary>
    public class SwitchWiringMakesSense : ValidatesSpecificType<Switch>
    {
        /// <summary>
        /// validates the switch object against the validation performed by this class
        /// </summary>
        protected override void Validate(GaldaLor.Synergy.Model.Things.Switch swtch)
        {
            this.GetValueAndAddTargets((Switch s) => s.Cables);
            var system = GetValueAndAddTargets((Switch s) => s.StorageSystem);
            if (system != null && system.IsFabricMetroCluster())
            {
                ValidateFMCSwitchControllerWiring(swtch, system);
                ValidateFMCSwitchISLConnection(swtch, system);
            }
        }

        private void ValidateFMCSwitchControllerWiring(Switch swtch, StorageSystem system)
        {
            // Candidates come from the whole model rather than the system, which is why a separate
            // membership check follows.
            var wiredControllers = from c in swtch.Model.OfType<Controller>()
                                   where IsSwitchConnnectedToController(swtch, c)
                                   select c;
            if (!wiredControllers.Any())
            {
                Add.Error(string.Format("FMC switch {0} is not connected to any controller ", swtch.Name));
                // With no wired controllers the site and membership checks would say nothing
                // useful, so they are skipped.
                return;
            }
            if (wiredControllers.Where(c => c.Site != swtch.Site).Any())
            {
                Add.Error(string.Format("FMC switch {0} is connected to controller on different site", swtch.Name));
            }
            if (!system.Controllers.Where(c => wiredControllers.Contains(c)).Any())
            {
                Add.Error(string.Format("FMC switch {0} is not connected to controller in the system it belongs to", swtch.Name));
            }
        }

        private void ValidateFMCSwitchISLConnection(Switch swtch, StorageSystem system)
        {
            var switchOnOtherSite = from s in system.Switches
                                    where s.Site != swtch.Site
                                    select s;
            // Either cable end may hold the other switch; only switches of the same system on a
            // different site count.
            if (!swtch.Cables.Where(c => switchOnOtherSite.Contains(c.Tail.Controller) || switchOnOtherSite.Contains(c.Head.Controller)).Any())
            {
                Add.Error(string.Format("switch {0} is not connected to switch on the other site", swtch.Name));
            }
        }

        /// <summary>
        /// Both ends are compared, so cable direction does not matter.
        /// </summary>
        private bool IsSwitchConnnectedToController(Switch swtch, Controller controller)
        {
            return swtch.Cables.Where(c => c.Tail.Controller == controller || c.Head.Controller == controller).Any();
        }
    }
}
