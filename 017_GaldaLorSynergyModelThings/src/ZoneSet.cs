/*
 * Groups zones under a switch and a slot. As in Zone, the zone list is an index over every Zone
 * whose ZoneSet points here, so a zone joins or leaves the set by setting its ZoneSet. Clearing or
 * deleting the set only detaches its zones and does not delete them.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Core;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    [AutoNotifyPropertyChanged]
    public class ZoneSet : BelongsToScenario, IWantToRegisterIndexes
    {
        [NonSerialized]
        private Lazy<INotifiableCollection<Zone>> zones;

        public ZoneSet()
        {
            Switch = null;
        }

        public Switch Switch { get; set; }
        public string Name { get; set; }
        public int Slot { get; set; }

        public INotifiableCollection<Zone> Zones
        {
            get { return zones.Value; }
        }

        void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
        {
            zones = registry.DeclareIndex(this, (Zone z) => z.ZoneSet == this);
        }

        public void Clear()
        {
            // Takes a snapshot first, so the loop does not enumerate the index while the
            // assignments below change what it matches.
            var temp = Zones.ToArray();

            //this clears zoneset without deleting zones
            foreach (var z in temp)
                z.ZoneSet = null;
        }

        public override void Delete()
        {
            Clear();
            Switch = null;

            base.Delete();
        }
    }
}
