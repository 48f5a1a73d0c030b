/*
 * Flags a cluster whose storage systems mix embedded systems with high-end ones. ValidateProperty
 * first reads the cluster name, and each system's controllers and bound platform, through
 * GetValueAndAddTargets. EntryLevelNodesNotMixWithHigh then decides the result from the systems in
 * the collection.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;
using System.Linq;
using System.Linq.Expressions;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class ClusterNotMixWithEntryLevelAndHighLevelSystem : ValidatesSpecificProperty<Cluster, INotifiableCollection<StorageSystem>>
    {
        public override string PropertyName
        {
            get { return "StorageSystems"; }
        }

        protected override void ValidateProperty(INotifiableCollection<StorageSystem> value)
        {
            // get those for Object Collection
            this.GetValueAndAddTargets(c => c.Name);
            foreach( StorageSystem storageSystem in value )
            {
                // get those for Object Collection
                this.GetValueAndAddTargets(storageSystem, s => s.Controllers);
                this.GetValueAndAddTargets( storageSystem, s => s.BoundPlatformIfKnown);
            }


            
            if (!EntryLevelNodesNotMixWithHigh(value))
            {
                Add.Error("entry level system should not mixed with high");
                return;
            }
        }

        /// <summary>
        /// Returns false when at least one system is embedded and at least one has a platform model
        /// containing either listed substring. An empty collection, or one holding only one kind,
        /// passes. A system that is both embedded and high-end also fails, because it is counted in
        /// both sets.
        /// </summary>
        private bool EntryLevelNodesNotMixWithHigh(INotifiableCollection<StorageSystem> systems)
        {
            var embedded = systems.Where(s => s.IsEmbedded());

            // A system with no bound platform yet is not counted as high.
            var high = systems.Where(s => s.BoundPlatformIfKnown != null && (
                s.BoundPlatformIfKnown.PlatformModel.Contains("FAS6") ||
                s.BoundPlatformIfKnown.PlatformModel.Contains("V6")));

            if (embedded.Count() > 0 && high.Count() > 0)
            {
                return false;
            }
            
            return true;
        }

    }
}
