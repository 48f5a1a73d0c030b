/*
 * Describes the part of one storage system that sits at one site. The constructor filters the
 * system's controllers, bridges and shelves down to those whose Site equals the given site,
 * passing the system along to DeriveIndex, and logs each resulting list to the console. The three
 * lists are set only in the constructor; the properties expose them and the system and site pair
 * they came from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Consolidated
{
    public class StorageSystemPresence
    {
        private readonly StorageSystem system;
        private readonly Site site;

        public StorageSystemPresence(StorageSystem system, Site site)
        {
            this.system = system;
            this.site = site;

            // The predicates compare against the Site property, which reads the field assigned
            // just above, so that assignment must come first.
            Controllers = system.Controllers.DeriveIndex(c => c.Site == Site, system);
            Bridges = system.Bridges.DeriveIndex(b => b.Site == Site, system);
            Shelves = system.Shelves.DeriveIndex(s => s.Site == Site, system);

            Console.WriteLine(@"Controllers: {0}", Controllers.Select(c => c.ToString()).ToWellFormedEnglishList());
            Console.WriteLine(@"Bridges: {0}", Bridges.Select(b => b.ToString()).ToWellFormedEnglishList());
            Console.WriteLine(@"Shelves: {0}", Shelves.Select(s => s.ToString()).ToWellFormedEnglishList());
        }

        public StorageSystem StorageSystem { get { return system; } }
        public Site Site { get { return site; } }

        public IEnumerable<Controller> Controllers { get; private set; }
        public IEnumerable<Bridge> Bridges { get; private set; }
        public IEnumerable<Shelf> Shelves { get; private set; }

        public override string ToString()
        {
            return string.Format("{0} at {1}", system, site);
        }
    }
}
