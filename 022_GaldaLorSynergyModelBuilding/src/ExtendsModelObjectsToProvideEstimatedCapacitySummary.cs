/*
 * Produces drive-count and capacity summaries for storage systems and whole scenario models. When
 * a system has aggregates defined, the summary is read from them; otherwise it is estimated by
 * simulating a drive layout. Estimation groups drives by capacity summary and, on C-mode systems,
 * sets aside root drives. It then subtracts spares, splits the remaining drives into faked
 * aggregates or RAID packages, and converts the data-drive count into usable GiB. Per-group and
 * per-system results are added with DriveCountAndCapacitySummary's + operator.
 */
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.CommonMath.Spares;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Model.Things;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.Model.Building
{
    public static class ExtendsModelObjectsToProvideEstimatedCapacitySummary
    {
        /// <summary>
        /// A system with aggregates defined gets figures read from them; a system without gets a
        /// simulated layout, so the same system can return very different numbers before and after
        /// aggregates are created.
        /// </summary>
        public static DriveCountAndCapacitySummary DetermineOrEstimateDriveCountAndCapacitySummary(this StorageSystem system)
        {
            if (system.HasAggregatesDefined())
            {
                return DetermineDriveCountAndCapacitySummary(system);
            }
            return EstimateDriveCountAndCapacitySummary(system);
        }

        /// <summary>
        /// Drive counts and usable capacity are summed from the per-group subtotals. Marketing
        /// capacity is summed over every drive in the system, so drives held back for root are
        /// included in it.
        /// </summary>
        public static DriveCountAndCapacitySummary EstimateDriveCountAndCapacitySummary(this StorageSystem system)
        {
            // Despite its name, this variable holds the sum of each drive's raw marketing capacity
            // in whole GB, each truncated by GetMarketingCapacity_GB.
            var driveCount = system.AllDrives.Sum(d => { return GetMarketingCapacity_GB(d); });

            var subtotals = system.GetDriveCountAndCapacitySummaryByMatchDriveGroup();
            var total = new DriveCountAndCapacitySummary();

            foreach (var subtotal in subtotals)
            {
                    total.DriveCountSummary += subtotal.Item2.DriveCountSummary;
                    total.UsableCapacity_GiB += subtotal.Item2.UsableCapacity_GiB;                
            }
            total.MarketingCapacity_GB = (GB)driveCount;
            return total;
        }

        public static IEnumerable<Tuple<DriveSummary, DriveCountAndCapacitySummary>> GetDriveCountAndCapacitySummaryByMatchDriveGroup(this StorageSystem system)
        {
            // A mirrored system needs root drives in each of its two pools, which doubles the root
            // requirement.
            var pools = system.IsMirrored() ? 2 : 1;
            var driveSummaries = system.AllDrives.GroupBy(d => d.CapacitySummary);
            DriveSummary root = null;
            int rootDriveCount = 0;
            if (system.IsCMode && system.AllDrives.Count > 0)
            {
                // Root needs three drives per controller per pool. For example, 2 controllers on a
                // mirrored system need 3 * 2 * 2 = 12, so only groups with at least 12 drives
                // qualify.
                var rootCandidates = driveSummaries.Where(g => g.Count() >= 3 * system.Controllers.Count * pools);
                if (rootCandidates.Any())
                {
                    // The candidate with the lowest root preference value for its drive type is
                    // chosen. OrderBy is stable, so ties keep grouping order.
                    root = rootCandidates.OrderBy(d => d.Key.DriveType.GetRootPreference()).First().Key;
                    if (root != null)
                    {
                        rootDriveCount = 3 * system.Controllers.Count * pools;
                    }
                }
            }
            // Each group is yielded lazily, so every enumeration of the result groups the drives
            // again and re-estimates them.
            foreach (var driveSummary in driveSummaries.ToList())
            {
                var driveCount = driveSummary.Count();
                bool isRootSummaryMatch = false;
                if (root != null && root.Equals(driveSummary.Key))
                {
                    // Root drives are removed before estimation, so the simulated layout and
                    // spares cover only the remaining drives of the root group.
                    driveCount -= rootDriveCount;
                    isRootSummaryMatch = true;
                }
                var subtotal = new DriveCountAndCapacitySummary();
                // A group left with no drives after root removal keeps an empty subtotal instead
                // of being estimated.
                if (driveCount > 0)
                {
                    subtotal = DetermineEstimatedDriveCountSummary(system, driveSummary.Key, driveCount);
                }
                if (isRootSummaryMatch)
                {
                    subtotal.DriveCountSummary.DedicatedCount = rootDriveCount;
                    // Marketing capacity is recomputed from TotalCount after DedicatedCount is
                    // set. It replaces the value estimated from the non-root drives alone.
                    subtotal.MarketingCapacity_GB = driveSummary.Key.RawMarketingCapacity * subtotal.DriveCountSummary.TotalCount;
                }

                yield return new Tuple<DriveSummary,DriveCountAndCapacitySummary>(driveSummary.Key, subtotal);
            }
        }

        /// <summary>
        /// Reads figures from the configured aggregates. Usable and configured capacity are both
        /// the sum over aggregates that are not dedicated root.
        /// </summary>
        public static DriveCountAndCapacitySummary DetermineDriveCountAndCapacitySummary(this StorageSystem system)
        {           
            //ASUP-1073 Calc Usable Capacity             
            GiB usableCapacity = 0;
            var aggregates = system.Controllers.SelectMany(c => c.Aggregates);
            // A drive in a hybrid aggregate counts only when it is not MSATA. Every other drive
            // counts, including drives with no aggregate.
            var usedDrives = system.AllDrives.Where(d => { return (d.Aggregate != null && d.Aggregate.IsHybrid) ? (d.Aggregate != null && d.Aggregate.IsHybrid && d.DriveClass != DriveType.MSATA) : true; });
            usableCapacity = aggregates.Where(a => !a.IsDedicatedRoot).Select(a => { return a.DetermineUsableCapacityFromDataDrives(); }).Sum();
            // create Drive Count Summary 
            var marketingCapacity = usedDrives.Sum(d => { return GetMarketingCapacity_GB(d); });
            var driveCountSummary = system.AllDrives.SummarizeDriveCounts();
            var allDrives = system.AllDrives.ToList();
            var allDrives2 = allDrives.Where(d=> d.OwningController != null);
            var partitionedDrives = ExtendsIEnumerableOfT.ToHashSet(allDrives2.Where(d=> d.Aggregate == null || !d.Aggregate.IsDedicatedRoot));
            var sharedDrives = ExtendsIEnumerableOfT.ToHashSet(partitionedDrives.Where(d=> d.Aggregate != null && d.Aggregate.IsSyncMirrored && d.Pool > 0)); 
            // Drives with no RAID group count as unallocated raw capacity.
            int unallocatedRawCapacity = system.AllDrives.Where(d => d.RaidGroup == null).Sum(d => { return GetMarketingCapacity_GB(d); });
            var driveCountAndCapacity = new DriveCountAndCapacitySummary { DriveCountSummary = driveCountSummary, UnallocatedRawCapacity_GB = (GB)unallocatedRawCapacity, UsableCapacity_GiB = usableCapacity, ConfiguredCapacity_GiB = usableCapacity, MarketingCapacity_GB = (GB)marketingCapacity };           
            return driveCountAndCapacity;
        }

        private static int GetMarketingCapacity_GB(Drive drive)
        {
            // The fractional part of the capacity is dropped, so sums built on this are in whole
            // GB per drive.
            return (int)drive.CapacitySummary.RawMarketingCapacity.Value;
        }        

        /// <summary>
        /// Spares are estimated first, and the drives left over go to either the best-practice or
        /// the user-preferred layout. On a mirrored system only half of those drives are laid out,
        /// because the other half mirrors them. Whatever the layout does not use is recorded as
        /// shelf-rounding spares.
        /// </summary>
        public static DriveCountAndCapacitySummary DetermineEstimatedDriveCountSummary(this StorageSystem system, DriveSummary driveSummary, int totalDisks)
        {
            Proportion snapReserve = 0;
            int rootDisks = totalDisks;
            DriveCountSummary summary;
            var raidPolicy = system.GetSystemSpecificPolicy<RaidPolicy>();
            var expectedSpares = system.EstimateRequiredSpareCount(totalDisks, driveSummary);
            bool mirrored = system.IsMirrored() || raidPolicy.DefaultRaidType.IsMirrored();

            if (mirrored)
            {
                // For example, 24 disks with 2 spares on a mirrored system give (24 - 2) / 2 = 11
                // disks to lay out; integer division drops an odd leftover.
                rootDisks = (totalDisks - expectedSpares) / 2;
            }
            else
            {
                rootDisks = totalDisks - expectedSpares;
            }

            if (system.GetEffectivePolicy<SnapShotPolicy>() != null)
            {
                snapReserve = system.GetEffectivePolicy<SnapShotPolicy>().ExpectedAggregateSnapReserve;
            }
            // An effective RAID policy that is not tied to a storage system leads to the
            // best-practice layout; a system-bound policy uses the user's RAID size limits.
            if (system.GetEffectivePolicy<RaidPolicy>().StorageSystem == null)
            {
                summary = system.DetermineSummaryFollowBestPractice(driveSummary, rootDisks);
            }
            else
            {
                summary = system.DetermineSummaryFollowUserPrefered(driveSummary, rootDisks);
            }
            summary.PolicyBasedSpareCount = expectedSpares;
            if (mirrored)
            {
                summary.MirrorCount = summary.DataCount + summary.ParityCount;
                // Continuing the mirrored example, a layout of 9 data and 2 parity gives 11 mirror
                // drives, so shelf rounding is 24 - 2 - 9 - 2 - 11 - 0 = 0.
                summary.ShelfRoundingSpareCount = totalDisks - summary.PolicyBasedSpareCount - summary.DataCount - summary.ParityCount - summary.MirrorCount - summary.VolumeGroupSpareCount;
            }
            else
            {
                summary.ShelfRoundingSpareCount = totalDisks - expectedSpares - summary.DataCount - summary.ParityCount - summary.VolumeGroupSpareCount;
            }

            return new DriveCountAndCapacitySummary()
            {
                DriveCountSummary = summary,
                UsableCapacity_GiB = CalculateEstimatedCapacity(driveSummary, summary.DataCount, snapReserve, system.IsESeries()),
                MarketingCapacity_GB = driveSummary.RawMarketingCapacity * totalDisks
            };
        }

        /// <summary>
        /// Repeatedly carves out largest-size aggregates while more drives remain than one can
        /// hold. If no such aggregate was made and enough drives remain for one aggregate per
        /// controller, one aggregate of driveCount / controllerCount drives is taken, and the rest
        /// becomes a second aggregate if it is large enough. Drives below the smallest aggregate
        /// size are left out of the summary.
        /// </summary>
        private static DriveCountSummary DetermineSummaryFollowBestPractice(this StorageSystem system, DriveSummary driveSummary, int driveCount)
        {
            int controllerCount = system.Controllers.Count;
            DriveCountSummary tot = new DriveCountSummary(0, 0);
            var rawRootCount = 0;
            var limitFinder = new AggregateLimitFinder(system.BoundPlatformIfKnown, driveSummary);
            if (limitFinder.ValidRaidTypes.Contains(system.GetEffectivePolicy<RaidPolicy>().DefaultRaidType))
            {
                limitFinder.SelectedRaidType = system.GetEffectivePolicy<RaidPolicy>().DefaultRaidType;
            }

            while (driveCount > limitFinder.LargestPossibleDriveCount)
            {
                tot += GetFakedAggrDriveCountSummary(limitFinder);
                driveCount -= limitFinder.LargestPossibleDriveCount;
                rawRootCount++;
            }
            if (driveCount >= limitFinder.SmallestPossibleDriveCount)
            {
                int rootCount = 0;

                if (rawRootCount == 0 && driveCount >= limitFinder.SmallestPossibleDriveCount * controllerCount)
                {
                    // For example, 20 drives on 2 controllers with a smallest size of 3 give a
                    // first aggregate of 10, and the remaining 10 then form a second aggregate.
                    rootCount = driveCount / controllerCount;
                    limitFinder.SelectedDriveCount = rootCount;
                    tot += GetFakedAggrDriveCountSummary(limitFinder);
                }
                // The rest forms another aggregate only if it is at least the smallest allowed
                // size.
                if (driveCount - rootCount >= limitFinder.SmallestPossibleDriveCount)
                {
                    limitFinder.SelectedDriveCount = driveCount - rootCount;
                    tot += GetFakedAggrDriveCountSummary(limitFinder);
                }
            }

            return tot;
        }

        /// <summary>
        /// Lays drives out in packages sized by the policy's custom limit for this drive type,
        /// capped at the RAID size maximum. A limit above the maximum is first replaced by the
        /// default RAID size.
        /// </summary>
        private static DriveCountSummary DetermineSummaryFollowUserPrefered(this StorageSystem system, DriveSummary driveSummary, int numberOfDisks)
        {
            AggregateLimitFinder limitFinder = new AggregateLimitFinder(system.BoundPlatformIfKnown, driveSummary);
            var raidPolicy = system.GetEffectivePolicy<RaidPolicy>();
            int additionalReserved = 0;
            var raidType = raidPolicy.DefaultRaidType;
            if (limitFinder.ValidRaidTypes.Contains(raidType)) { limitFinder.SelectedRaidType = raidType; }
            var LimitOnDrives = raidPolicy.GetCustomLimitOnRaidSizeByDriveType(driveSummary.DriveType);
            int nbrPackages = 0;

            if (LimitOnDrives > limitFinder.RaidSizeMaximum)
            {
                LimitOnDrives = limitFinder.RAIDBounds.DefaultSetting;
            }

            LimitOnDrives = Math.Min(LimitOnDrives, limitFinder.RaidSizeMaximum);

            // For example, 30 disks with a limit of 14 make 2 packages and leave a remainder of 2,
            // which is reserved and subtracted from the data drives. With 31 disks the remainder
            // is 3, which is more than 2, so it becomes a third package.
            nbrPackages = numberOfDisks / LimitOnDrives;
            if (numberOfDisks - (nbrPackages * LimitOnDrives) > 2)
            {
                nbrPackages += 1;
            }
            else
            {
                additionalReserved = numberOfDisks - (nbrPackages * LimitOnDrives);
            }

            var numberOfControllers = system.Controllers.Count;

            // A single package is split into one per controller when the disks exceed the smallest
            // aggregate size times the controller count.
            if (nbrPackages == 1)
            {
                if (numberOfDisks > limitFinder.SmallestPossibleDriveCount * numberOfControllers)
                {
                        nbrPackages = numberOfControllers;
                }
            }

            var parityCount = nbrPackages * raidType.GetParityCountPerGroup();
            int rgReserved = 0;
            if (system.IsESeries() && nbrPackages > 0)
            {
                // On E-Series, reserved spares are counted per package, assuming each package
                // holds numberOfDisks / nbrPackages disks. A package that would reach past the
                // remaining disks is shrunk to the remainder.
                int pnumberOfDisks = numberOfDisks / nbrPackages;
                for (int i = 0; i < nbrPackages; i++)
                {
                    if (numberOfDisks - (pnumberOfDisks * i) < pnumberOfDisks)
                    {
                        pnumberOfDisks = numberOfDisks - (pnumberOfDisks * i);
                    }
                    rgReserved += raidType.GetReservedSpareCountPerGroup(pnumberOfDisks);
                }
            }
            int dataCount = numberOfDisks - parityCount - additionalReserved - rgReserved;
            // If parity and reserved drives consume everything, the summary reports no data and no
            // parity drives, only the volume-group spares.
            if (dataCount <= 0)
            {
                parityCount = 0;
                dataCount = 0;
                additionalReserved = numberOfDisks;
            }
            return new DriveCountSummary(dataCount, parityCount) { VolumeGroupSpareCount = rgReserved };
        }

        private static GiB CalculateEstimatedCapacity(DriveSummary driveSummary, int dataCount, Proportion snapReserve, bool isESeries)
        {
            // E-Series capacity uses the right-sized capacity directly, with no per-disk overhead
            // deduction. For other platforms the per-disk yield after overheads is used, and the
            // snapshot reserve fraction is then removed.
            if (isESeries)
            {
                return driveSummary.RightSizedCapacity * dataCount * (1 - snapReserve);
            } else if (dataCount <= 0) {
                return (GiB)0;
            }
            return PerformsRAIDCalculations.PerDiskYieldAfterOverheads(driveSummary.RightSizedCapacity) * dataCount * (1 - snapReserve);
        }

        /// <summary>
        /// True if any system has at least one controller with a non-empty aggregate list. Systems
        /// with a null controller list are skipped.
        /// </summary>
        public static bool HasAggregatesDefinedInModel(this ScenarioModel model)
        {
            var hasAggregate = false;
            model.StorageSystems.ToList().ForEach(sys =>
            {

                if (sys.Controllers != null)
                {
                    if (sys.Controllers.Where(c => c.Aggregates != null && c.Aggregates.Count > 0).ToList().Count > 0)
                    {
                        hasAggregate = true;
                    }
                }
            });
            return hasAggregate;
        }

        /// <summary>
        /// Each system independently chooses between determining from aggregates and estimating, so
        /// one model can mix both kinds of result.
        /// </summary>
        public static DriveCountAndCapacitySummary DetermineOrEstimateDriveCountAndCapacityForModel(this ScenarioModel model)
        {            
            DriveCountAndCapacitySummary driveSummaries = new DriveCountAndCapacitySummary();

            foreach (var sys in model.StorageSystems)
            {
                driveSummaries += sys.DetermineOrEstimateDriveCountAndCapacitySummary();
            }
            return driveSummaries;
        }

        /// <summary>
        /// The RAID group count is the ceiling of the selected drive count over the RAID size; for
        /// example, 20 drives at size 16 make 2 groups. Parity drives and reserved spares are
        /// charged per group, and the data drives are what remains.
        /// </summary>
        private static DriveCountSummary GetFakedAggrDriveCountSummary(AggregateLimitFinder limitFinder)
        {
            int raidGroups = limitFinder.SelectedDriveCount / limitFinder.SelectedRaidSize;
            if (limitFinder.SelectedDriveCount % limitFinder.SelectedRaidSize > 0)
            {
                raidGroups++;
            }
            int raidGroupAdj = raidGroups * limitFinder.ParityCountPerRaidGroup;
            var tempReservedSpareCountPerGroup = raidGroups * limitFinder.SelectedRaidType.GetReservedSpareCountPerGroup(limitFinder.SelectedDriveCount);
            var dataCount = limitFinder.SelectedDriveCount - raidGroupAdj - tempReservedSpareCountPerGroup;

            return new DriveCountSummary(dataCount, raidGroupAdj) {VolumeGroupSpareCount = tempReservedSpareCountPerGroup};
        }

        /// <summary>
        /// Derives a rough RAID group count for the best-practice calculator. More than the largest
        /// aggregate size, or enough drives for one aggregate per controller on a multi-controller
        /// system, gives 2 groups. At or below the smallest size gives 0 groups.
        /// </summary>
        public static int EstimateRequiredSpareCount(this StorageSystem system, int driveCount, DriveSummary driveSummary)
        {
            var policy = system.GetEffectivePolicy<SpareDrivePolicy>();
            var limitFinder = new AggregateLimitFinder(system.BoundPlatformIfKnown, driveSummary);
            int raidGroups = 0;

            if (driveCount > limitFinder.LargestPossibleDriveCount)
            {
                raidGroups = 2;
            }
            else if (driveCount > limitFinder.SmallestPossibleDriveCount)
            {
                int controllers = system.Controllers.Count;
                if (controllers > 1 && driveCount >= limitFinder.SmallestPossibleDriveCount * controllers)
                {
                    raidGroups = 2;
                }
                else
                {
                    limitFinder.SelectedDriveCount = driveCount;
                    // For example, 20 drives at RAID size 16 give 1 group. The remainder of 4 is
                    // more than 2, so it adds a second group.
                    raidGroups = driveCount / limitFinder.SelectedRaidSize;
                    if (driveCount % limitFinder.SelectedRaidSize > 2)
                    {
                        raidGroups++;
                    }
                }
            }
            if (system.IsESeries())
            {
                // E-Series spare needs come only from the system's default RAID type and the drive
                // count, so the group count above is not used.
                ICalculateSpareDriveRequirements calc = new ESeriesSpareCountCalculator() { RaidType = system.GetSystemSpecificPolicy<RaidPolicy>().DefaultRaidType, DriveCount = driveCount };
                return calc.QualifyingSparesRequired;
            }
            else
            {
                ICalculateSpareDriveRequirements calc;
                if (policy.IsFollowBestPractice)
                {
                    // A system counts as a qualified entry-level system only when it is embedded
                    // and has exactly one shelf.
                    calc = new TR3838SpareCountCalculator() { RaidGroupCount = raidGroups, IsQualifiedEntryLevelSystem = system.IsEmbedded() && system.Shelves.Count == 1, SparesLevel = policy.SparesLevel };
                }
                else
                {
                    calc = new ManualSpareCountCalculator() { CustomLimitOnDrivesPerSpare = policy.CustomLimitOnDrivesPerSpare, CustomMinimumSparesPerDriveTypePerController = policy.CustomMinimumSparesPerDriveTypePerController };
                }
                calc.DriveCount = driveCount;
                if (!system.HasTwoControllers)
                {
                    return calc.QualifyingSparesRequired;
                }
                // For two-controller systems the per-controller requirement is doubled, so spare
                // counts are always per controller.
                return calc.QualifyingSparesRequired * 2;
            }
        }        
    }
}
