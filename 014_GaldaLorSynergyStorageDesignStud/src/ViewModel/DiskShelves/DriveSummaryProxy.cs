/*
 * Compares the drives of one size and speed in one pool against what matching aggregates intend to
 * use, for a summary row. Refresh collects aggregates from every controller and drives from every
 * drive container, keeps those that pass the pool and spec filters, and derives all six counts
 * from the two lists. DriveSize and DriveSpeed pass the spec through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    [AutoNotifyPropertyChanged]
    public class DriveSummaryProxy : WiringSummaryProxy<StorageSystem>
    {
        private readonly StorageSystem system;
        private readonly int pool;
        private readonly DriveSizeAndSpeed spec;

        public DriveSummaryProxy(StorageSystem system, int pool, DriveSizeAndSpeed spec)
            : base(system)
        {
            this.system = system;
            this.pool = pool;
            this.spec = spec;

            // The fields are assigned first, so they hold their values by the time
            // InitializeObject runs.
            InitializeObject();
        }

        protected override void Refresh()
        {
            var aggregates = Fetch(s => s.Controllers)
                .SelectMany(AggregatesOf)
                .Where(AggregateMatchesByPool)
                .Where(AggregateMatchesBySpec)
                .ToList();

            var drives = Fetch(s => s.DriveContainers)
                .SelectMany(DrivesOf)
                .Where(DriveMatchesByPool)
                .Where(DriveMatchesBySpec)
                .ToList();

            Present = drives.Count;
            // A hybrid aggregate counts its cache drives only when this row's spec is SSD, and its
            // data drives otherwise; a non-hybrid aggregate always counts its data drives.
            Demand =  aggregates.Where(a => !a.IsHybrid).Sum(aggr => Fetch(aggr, a => a.IntendedDriveCount)) +
                      aggregates.Where(a => a.IsHybrid && !spec.Type.Equals(DriveType.SSD)).Sum(aggr => Fetch(aggr, a => a.IntendedDriveCount)) +
                      aggregates.Where(a => a.IsHybrid &&  spec.Type.Equals(DriveType.SSD)).Sum(aggr => Fetch(aggr, a => a.IntendedCacheDriveCount));
            Allocated = drives.Count(d => d.Aggregate != null);
            // Not clamped: with Demand 4 and Allocated 6 this gives -2.
            Unallocated = Demand - Allocated;

            // For example, Present 10 and Demand 12 give a surplus of -2, so Spare is 0 and
            // Outstanding is 2.
            var surplus = Present - Demand;
            Spare = Math.Max(0, surplus);
            Outstanding = Math.Max(0, -surplus);
        }

        private bool AggregateMatchesByPool(Aggregate aggr)
        {
            switch (pool)
            {
                case 0: return true;    // any aggregate
                case 1: return Fetch(aggr, a => a.IsSyncMirrored); // sync-mirrored aggregate
                default: return false;  // a transient, and invalid, pool value                   
            }
        }

        private bool AggregateMatchesBySpec(Aggregate aggr)
        {
            var capacityInfo = Fetch(aggr, a => a.IntendedDriveCapacityInfo);
            var cacheCapacityInfo = Fetch(aggr, a => a.IntendedCacheDriveCapacityInfo);
            // An aggregate matches if either its data drive spec or, for a hybrid, its cache drive
            // spec equals this row's spec; a null capacity info never matches.
            return (capacityInfo != null && DriveSizeAndSpeed.From(capacityInfo).Equals(spec)) ||
                   (cacheCapacityInfo != null && aggr.IsHybrid && DriveSizeAndSpeed.From(cacheCapacityInfo).Equals(spec));
        }

        private bool DriveMatchesByPool(Drive drive)
        {
            // Drives need an exact pool match, unlike aggregates, where pool 0 accepts all.
            return Fetch(drive, d => d.Pool) == pool;
        }

        private bool DriveMatchesBySpec(Drive drive)
        {
            var capacityInfo = Fetch(drive, d => d.CapacitySummary);
            return capacityInfo != null  && DriveSizeAndSpeed.From(capacityInfo).Equals(spec);
        }

        private IEnumerable<Aggregate> AggregatesOf(Controller controller)
        {
            return Fetch(controller, c => c.Aggregates);
        }

        private IEnumerable<Drive> DrivesOf(ContainsDrives shelf)
        {
            return Fetch(shelf, s => s.Drives);
        }

        public decimal DriveSize { get { return spec.Size; } }

        public decimal DriveSpeed { get { return spec.Speed; } }

        public Int32 Present { get; private set;}

        public Int32 Demand { get; private set; }

        public Int32 Allocated { get; private set; }

        public Int32 Unallocated { get; private set; }

        public Int32 Spare { get; private set; }

        public Int32 Outstanding { get; private set; }
    }
}
