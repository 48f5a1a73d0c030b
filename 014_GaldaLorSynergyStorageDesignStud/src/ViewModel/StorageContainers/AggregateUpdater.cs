/*
 * Applies the aggregate editor's changes to the aggregate: each call is one undo group that sets
 * the intended values and then rebuilds the RAID groups from them (the cache RAID group alone for
 * the Flash Pool cache settings), as AddDriveToSatisfyAggrRequestCommand and
 * SetUnsetAggregateHybridCommand do.
 */
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    /// <summary>
    /// Each public method opens one undo group, labelled with the aggregate's name and the new
    /// value, writes the intended values onto the one aggregate given at construction, and then
    /// rebuilds RAID groups from those values before the group closes. The RAID and drive overloads
    /// call Rebuild, which rebuilds the aggregate's RAID groups, while the three cache methods call
    /// RebuildCache, which runs only the Flash Pool cache steps. The overload that takes only an
    /// AggregateType sets the type without any rebuild. Overloads differ only by parameter types
    /// and count, so (int driveCount, int raidSize) and (int raidSize) are separate entry points,
    /// and callers must pass drive count first to the two-int form.
    /// </summary>
    public class AggregateUpdater
    {
        /// <summary>
        /// The aggregate that every call writes to and rebuilds; it cannot be swapped after
        /// construction.
        /// </summary>
        private readonly Aggregate aggregate;
        /// <summary>
        /// Each call opens its undo group on this provider.
        /// </summary>
        private readonly IProvideUndo undoProvider;

        public AggregateUpdater(Aggregate aggregate, IProvideUndo undoProvider)
        {
            this.aggregate = aggregate;
            this.undoProvider = undoProvider;
        }

        public void UpdateAggregate(RaidType raidType, int raidSize, int driveCount)
        {
            // The using block makes the value changes and the rebuild one undo step; the wrapper
            // is disposed even if the rebuild throws.
            using (new UndoGroupWrapper(undoProvider, "set aggregate {0} RAID type to {1}", aggregate.Name, raidType))
            {
                aggregate.RAIDType = raidType;
                aggregate.RaidSize = raidSize;
                aggregate.IntendedDriveCount = driveCount;
                // Rebuild runs after all three values are set, so it reads the new type, size and
                // count together.
                Rebuild();
            }
        }

        public void UpdateAggregate(int raidSize)
        {
            using (new UndoGroupWrapper(undoProvider, "set aggregate {0} RAID size to {1}", aggregate.Name, raidSize))
            {
                aggregate.RaidSize = raidSize;
                Rebuild();
            }
        }

        public void UpdateAggregate(int driveCount, int raidSize)
        {
            using (new UndoGroupWrapper(undoProvider, "set aggregate {0} drive count to {1}", aggregate.Name, driveCount))
            {
                aggregate.IntendedDriveCount = driveCount;
                aggregate.RaidSize = raidSize;
                Rebuild();
            }
        }

        public void UpdateAggregate(DriveSummary driveSize, int raidSize, int driveCount)
        {
            using (new UndoGroupWrapper(undoProvider, "set aggregate {0} drive to {1}", aggregate.Name, driveSize))
            {
                aggregate.IntendedDriveCapacityInfo = driveSize;
                aggregate.RaidSize = raidSize;
                aggregate.IntendedDriveCount = driveCount;
                Rebuild();
            }
        }

        public void UpdateAggregate(AggregateType aggregateType, int driveCount, int raidSize)
        {
            using (new UndoGroupWrapper(undoProvider, "set aggregate {0} type to {1}", aggregate.Name, aggregateType))
            {
                aggregate.AggrType = aggregateType;
                aggregate.IntendedDriveCount = driveCount;
                aggregate.RaidSize = raidSize;
                Rebuild();
            }
        }

        /// <summary>
        /// No rebuild here: the RAID groups keep their current layout until a later call rebuilds
        /// them.
        /// </summary>
        public void UpdateAggregate(AggregateType aggregateType)
        {
            using (new UndoGroupWrapper(undoProvider, "set aggregate {0} type to {1}", aggregate.Name, aggregateType))
            {
                aggregate.AggrType = aggregateType;
            }
        }

        public void UpdateAggregate(bool isMirrored, int driveCountPerPlex, int raidSize)
        {
            using (new UndoGroupWrapper(undoProvider, "set aggregate {0} SyncMirror {1}", aggregate.Name, isMirrored ? "on" : "off"))
            {
                aggregate.IsSyncMirrored = isMirrored;
                // The caller gives the count for one plex; mirrored doubles it, so 12 per plex
                // gives 24 with SyncMirror on and 12 with it off.
                aggregate.IntendedDriveCount = isMirrored ? driveCountPerPlex * 2 : driveCountPerPlex;
                aggregate.RaidSize = raidSize;
                Rebuild();
            }
        }

        public void UpdateAggregateCachedDriveInfo(DriveSummary driveSize)
        {
            using (new UndoGroupWrapper(undoProvider, "set aggregate {0} cache drive to {1}", aggregate.Name, driveSize))
            {
                aggregate.IntendedCacheDriveCapacityInfo = driveSize;
                RebuildCache();
            }
        }

        public void UpdateAggregateCachedDriveCount(int driveCount)
        {
            using (new UndoGroupWrapper(undoProvider, "set aggregate {0} cache drive count to {1}", aggregate.Name, driveCount))
            {
                aggregate.IntendedCacheDriveCount = driveCount;
                RebuildCache();
            }
        }

        public void UpdateAggregateCachedRaidType(RaidType raidType)
        {
            using (new UndoGroupWrapper(undoProvider, "set aggregate {0} cache RAID type to {1}", aggregate.Name, raidType))
            {
                aggregate.CacheRAIDType = raidType;
                RebuildCache();
            }
        }

        /// <summary>
        /// A new rebuilder is made on each call, so nothing from an earlier rebuild is carried
        /// over.
        /// </summary>
        private void Rebuild()
        {
            new AggregateRaidGroupRebuilder(aggregate).ReBuildAggregateRaidGroup();
        }

        private void RebuildCache()
        {
            var rebuilder = new AggregateRaidGroupRebuilder(aggregate);
            // The cache RAID group is destroyed and then built again from the intended cache
            // values, leaving out the full rebuild that Rebuild runs.
            rebuilder.DestoryCachedRaidGroupOnly();
            rebuilder.BuildFlashPoolCachedRaidGroup();
        }
    }
}
