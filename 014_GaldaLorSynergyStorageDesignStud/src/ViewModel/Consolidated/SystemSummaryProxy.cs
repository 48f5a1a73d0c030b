/*
 * Keeps a summary of one storage system: its name and one StorageSystemPresence for each site
 * where any of its controllers, shelves or bridges sits. The base class is told which of the
 * system's collections to watch and calls UpdateDescriptionProperties to rebuild the summary.
 * While the sites are gathered, each item's Site is read through a fresh TripWire, which is then
 * armed with a callback that reruns the whole rebuild.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using System;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Consolidated
{
    [AutoNotifyPropertyChanged]
    public class SystemSummaryProxy : DescriptionProxyOfNotifiable<StorageSystem>
    {
        /// <summary>
        /// Replaced with a new TripWire on every rebuild; the site selectors read whatever instance
        /// is current when they run.
        /// </summary>
        private TripWire wire;
        public string Name { get; private set; }
        public IEnumerable<StorageSystemPresence> Presences { get; private set; }

        protected override IEnumerable<INotifyCollectionChanged> GetInterestingSubCollections(StorageSystem system)
        {
            yield return system.Controllers;
            yield return system.Bridges;
            yield return system.Shelves;
        }

        protected override void UpdateDescriptionProperties(StorageSystem system)
        {
            wire = new TripWire();
            Name = system.ToString();
            Presences = ConstructPresencesIndexWithTripWire(system);
        }

        private IEnumerable<StorageSystemPresence> ConstructPresencesIndexWithTripWire(StorageSystem system)
        {
            wire = new TripWire();
            // The query is lazy. Distinct keeps one entry per site, so two controllers and one
            // shelf at the same site yield a single presence. Concat order decides which site
            // comes first.
            var presences = Enumerable.Empty<Site>()
                .Concat(GetControllerSites(system))
                .Concat(GetShelfSites(system))
                .Concat(GetBridgeSites(system))
                .Distinct()
                .Select(site => new StorageSystemPresence(system, site));

            // Logging enumerates the query once, running the site selectors against the new wire
            // before it is armed.
            Console.WriteLine(@"Presences: {0}", presences.Select(p => p.ToString()).ToWellFormedEnglishList());

            //INVARIANT: The content of system affected the presence content.
            wire.Arm(() => UpdateDescriptionProperties(system));
            // The unevaluated query is returned, so each later enumeration of Presences reruns it
            // and builds new StorageSystemPresence objects.
            return presences;
        }
        private IEnumerable<Site> GetControllerSites(StorageSystem system)
        {
            // The lambda reads the wire field at enumeration time, not when this method is called.
            return system.Controllers.Select(c => wire.GetValueAndWire(c, c1 => c1.Site));
        }
        private IEnumerable<Site> GetShelfSites(StorageSystem system)
        {
            return system.Shelves.Select(s => wire.GetValueAndWire(s, s1 => s1.Site));
        }
        private IEnumerable<Site> GetBridgeSites(StorageSystem system)
        {
            return system.Bridges.Select(b => wire.GetValueAndWire(b, b1 => b1.Site));
        }
    }
}
