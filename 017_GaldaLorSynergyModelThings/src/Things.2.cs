/*
 * Computes drive-count and capacity summaries for storage systems and whole scenario models.
 * Drives are grouped by their CapacitySummary, and each group goes through
 * DetermineEstimatedDriveCountSummary. That method reserves spares via EstimateRequiredSpareCount,
 * lays out RAID groups by either the best-practice or the user-preferred path, and derives usable
 * capacity from the data-drive count and the snapshot reserve. When a system has aggregates,
 * DetermineDriveCountAndCapacitySummary instead reads capacity from those aggregates and the
 * assigned drives. Per-system results are added together for a model, and can also be keyed by
 * drive type and speed for display.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.CommonMath.Units;

namespace GaldaLor.Synergy.Model.Things
{
    /// <summary>
    /// This is for supporting groupings
    /// </summary>
    public static class ExtendsModelObjectsToProvideGroupings
    {
        
        public static GaldaLor.Synergy.CommonMath.DriveTypeByRPM DriveTypeByRPM(this Drive drive)
        {
            // The drive class is passed as its string name together with the imported speed.
            return new CommonMath.DriveTypeByRPM(drive.DriveClass.ToString(), drive.ImportedDriveSpeed);
        }

        /// <summary>
        /// Returns one entry per drive type and speed, plus an optional total entry under
        /// driveDescriptionForTotal. That key must differ from every drive description, because
        /// Dictionary.Add throws when the key already exists.
        /// </summary>
        public static System.Collections.Generic.Dictionary<string, GaldaLor.Synergy.CommonMath.GroupedDriveCountAndCapacitySummary> GroupedDriveCountAndCapacitySummary(this StorageSystem storageSystem, string driveDescriptionForTotal = null)
        {
            System.Collections.Generic.Dictionary<string, GaldaLor.Synergy.CommonMath.GroupedDriveCountAndCapacitySummary> driveSummaryDict = new System.Collections.Generic.Dictionary<string, GaldaLor.Synergy.CommonMath.GroupedDriveCountAndCapacitySummary>();

            // The total starts at zero and gathers every group's figures inside the loop below.
            var totalDriveCountAndCapacitySummary = new CommonMath.GroupedDriveCountAndCapacitySummary()
            {
                DriveDescription = driveDescriptionForTotal,
                DriveCountAndCapacitySummary = new CommonMath.DriveCountAndCapacitySummary()
                {
                    DriveCountSummary = new CommonMath.DriveCountSummary(0, 0),
                    MarketingCapacity_GB = 0,
                    UsableCapacity_GiB = 0
                }
            };

            // With no drives, the result holds only the zeroed total, or nothing at all when no
            // total key was given.
            if (storageSystem.AllDrives == null ||  storageSystem.AllDrives.Count == 0)
            {
                if (!string.IsNullOrEmpty(driveDescriptionForTotal))
                {
                    driveSummaryDict.Add(driveDescriptionForTotal, totalDriveCountAndCapacitySummary);
                }
                return driveSummaryDict;
            }


           System.Linq.Enumerable.ToList(System.Linq.Enumerable.GroupBy(storageSystem.AllDrives, d => d.CapacitySummary)).ForEach(@group =>
            {
                // Each capacity group is estimated independently, using the number of drives in
                // that group.
                CommonMath.DriveCountAndCapacitySummary driveCountAndCapacitySummary = Things.ExtendsModelObjectsToProvideEstimatedCapacitySummary.DetermineEstimatedDriveCountSummary(storageSystem, @group.Key, System.Linq.Enumerable.Count(@group));

                // The description is built from type and speed only, so groups that differ only in
                // capacity share one dictionary key and are merged below.
                string driveDescription = new CommonMath.DriveTypeByRPM(@group.Key.DriveType.ToString(), @group.Key.RotationalSpeed_kRPM).ToString();
                
                CommonMath.GroupedDriveCountAndCapacitySummary driveSummaryEntry = new CommonMath.GroupedDriveCountAndCapacitySummary()
                {
                    DriveDescription = driveDescription,
                    DriveCountAndCapacitySummary = driveCountAndCapacitySummary
                };

                if (!driveSummaryDict.ContainsKey(driveDescription))
                {
                    driveSummaryDict.Add(driveDescription, driveSummaryEntry);
                }
                else
                {
                    // Merging adds marketing capacity, drive counts (through the DriveCountSummary
                    // + operator) and usable capacity into the entry that is already stored,
                    // changing that summary object in place.
                    decimal newCapacityGB = driveSummaryDict[driveDescription].DriveCountAndCapacitySummary.MarketingCapacity_GB + driveSummaryEntry.DriveCountAndCapacitySummary.MarketingCapacity_GB;
                    driveSummaryDict[driveDescription].DriveCountAndCapacitySummary.MarketingCapacity_GB =  newCapacityGB;
                    driveSummaryDict[driveDescription].DriveCountAndCapacitySummary.DriveCountSummary += driveSummaryEntry.DriveCountAndCapacitySummary.DriveCountSummary;
                    decimal newUseableCapacity = driveSummaryDict[driveDescription].DriveCountAndCapacitySummary.UsableCapacity_GiB + driveSummaryEntry.DriveCountAndCapacitySummary.UsableCapacity_GiB;
                    driveSummaryDict[driveDescription].DriveCountAndCapacitySummary.UsableCapacity_GiB = newUseableCapacity;
                }

                // The total gets every group's figures whether the group created a new entry or
                // was merged into an existing one.
                totalDriveCountAndCapacitySummary.DriveCountAndCapacitySummary.DriveCountSummary += driveSummaryEntry.DriveCountAndCapacitySummary.DriveCountSummary;
                totalDriveCountAndCapacitySummary.DriveCountAndCapacitySummary.MarketingCapacity_GB = totalDriveCountAndCapacitySummary.DriveCountAndCapacitySummary.MarketingCapacity_GB + driveSummaryEntry.DriveCountAndCapacitySummary.MarketingCapacity_GB;
                totalDriveCountAndCapacitySummary.DriveCountAndCapacitySummary.UsableCapacity_GiB = totalDriveCountAndCapacitySummary.DriveCountAndCapacitySummary.UsableCapacity_GiB + driveSummaryEntry.DriveCountAndCapacitySummary.UsableCapacity_GiB;
            });
            
            // The total is added last, so it is never merged with a per-type entry during the
            // loop.
            if (!string.IsNullOrEmpty(driveDescriptionForTotal))
            {
                driveSummaryDict.Add(driveDescriptionForTotal, totalDriveCountAndCapacitySummary);
            }
            
            return driveSummaryDict;
        }
    }

    /// <summary>
    /// This is for supporting estimated capacities prior to aggregate definitions
    /// </summary>
    public static class ExtendsModelObjectsToProvideEstimatedCapacitySummary
    {
        /// <summary>
        /// Aggregates that are already defined give measured figures; without them the figures are
        /// estimated from drive groups.
        /// </summary>
        public static GaldaLor.Synergy.CommonMath.DriveCountAndCapacitySummary DetermineOrEstimateDriveCountAndCapacitySummary(this StorageSystem system)
        {
            if (system.HasAggregatesDefined())
            {
                return system.DetermineDriveCountAndCapacitySummary();
            }
            else
            {
                return system.EstimateDriveCountAndCapacitySummary();
            }
        }

        public static GaldaLor.Synergy.CommonMath.DriveCountAndCapacitySummary EstimateDriveCountAndCapacitySummary(this StorageSystem system)
        {
            // The sum of int-truncated per-drive capacities covers every drive, including those
            // the estimate later treats as spares.
            int totalCapacity = system.AllDrives.Sum(d => GetMarketingCapacity_GB(d));
            CommonMath.DriveCountSummary driveCount = null;
            int dataCount = 0;
            int spareCount = 0;
            int parityCount = 0;
            int estimatedPolicySpareCount = 0;
            int mirrorCount = 0;
            CommonMath.Units.GiB estimatedUsableCapacity_GiB = 0;

            // The lambda adds each group's estimate into the counters captured above, so all
            // groups contribute to one system-wide summary.
            System.Action<System.Linq.IGrouping<GaldaLor.Synergy.CommonMath.DriveSummary, Drive>> getDriveCount = group =>
                {
                    CommonMath.DriveCountAndCapacitySummary driveCountAndCapacitySummary = Things.ExtendsModelObjectsToProvideEstimatedCapacitySummary.DetermineEstimatedDriveCountSummary(system, @group.Key, System.Linq.Enumerable.Count(@group));
                    dataCount += driveCountAndCapacitySummary.DriveCountSummary.DataCount;
                    parityCount += driveCountAndCapacitySummary.DriveCountSummary.ParityCount;
                    estimatedPolicySpareCount += driveCountAndCapacitySummary.DriveCountSummary.PolicyBasedSpareCount;
                    spareCount += driveCountAndCapacitySummary.DriveCountSummary.ShelfRoundingSpareCount;
                    mirrorCount += driveCountAndCapacitySummary.DriveCountSummary.MirrorCount;
                    estimatedUsableCapacity_GiB += driveCountAndCapacitySummary.UsableCapacity_GiB;
                };
            System.Linq.Enumerable.ToList(System.Linq.Enumerable.GroupBy(system.AllDrives, d => d.CapacitySummary)).ForEach(getDriveCount);

            // Data and parity are set through the constructor; the spare and mirror counts are
            // assigned afterwards.
            driveCount = new CommonMath.DriveCountSummary(dataCount, parityCount)
            {
                PolicyBasedSpareCount = estimatedPolicySpareCount,
                ShelfRoundingSpareCount = spareCount,
                MirrorCount = mirrorCount,
            };

            return new CommonMath.DriveCountAndCapacitySummary()
            {
                DriveCountSummary = driveCount,
                UsableCapacity_GiB = estimatedUsableCapacity_GiB,
                MarketingCapacity_GB = totalCapacity
            };
        }

        /// <summary>
        /// Builds the summary from defined aggregates. Usable capacity comes from non-root
        /// aggregates, marketing capacity from drives that are not SSD cache in hybrid aggregates,
        /// and unallocated raw capacity from spare and unassigned drives.
        /// </summary>
        public static GaldaLor.Synergy.CommonMath.DriveCountAndCapacitySummary DetermineDriveCountAndCapacitySummary(this StorageSystem system)
        {
            CommonMath.Units.GiB estimatedUsableCapacity_GiB = 0;

            // Flattened across all controllers. The query is lazy and is evaluated by the Sum
            // below.
            var aggregates = system.Controllers.SelectMany(c => c.Aggregates);

            // Drives with no aggregate count as data drives, as do drives in non-hybrid
            // aggregates. In a hybrid aggregate only non-SSD drives count, so its SSD cache adds
            // nothing to marketing capacity.
            var dataDrives = system.AllDrives.Where(d =>
            {
                if (d.Aggregate == null)
                {
                    return true;
                }
                else
                {
                    // && binds tighter than ||, so this reads as two alternatives: a non-hybrid
                    // aggregate, or a hybrid aggregate with a non-SSD drive.
                    return d.Aggregate != null && !d.Aggregate.IsHybrid || d.Aggregate != null && d.Aggregate.IsHybrid && d.DriveClass != CommonMath.DriveType.SSD;
                }
            });
            
            // Dedicated root aggregates are left out, so their capacity never counts as usable.
            estimatedUsableCapacity_GiB = aggregates.Where(a => !a.IsDedicatedRoot).Select(a => a.DetermineUsableCapacityFromDataDrives()).Sum();

            int allDriveSpace_GB = dataDrives.Sum(d => GetMarketingCapacity_GB(d));
            var driveCount = system.AllDrives.SummarizeDriveCounts();

            var pools = system.AllDrives.ToList();
            var drives = pools.Where(d => d.OwningController != null);
            var aggrDrives = drives.Where(d => (d.Aggregate == null || (d.Aggregate != null && !d.Aggregate.IsDedicatedRoot))).ToHashSet();
            var haMirrorAggrCount = aggrDrives.Where(d => d.Aggregate != null && d.Aggregate.IsSyncMirrored && d.Pool > 0 ).ToHashSet();
                
            
            // Spare and unassigned drives are summed together as raw capacity not yet in any
            // aggregate.
            int marketingCapacitySpareDisks_GB = system.AllSpareDrives.Concat(system.UnassignedDrives).Sum(d => GetMarketingCapacity_GB(d));

            // Usable and configured capacity get the same aggregate-derived value here.
            return new CommonMath.DriveCountAndCapacitySummary()
            {
                DriveCountSummary = driveCount,
                UnallocatedRawCapacity_GB = marketingCapacitySpareDisks_GB,
                UsableCapacity_GiB = estimatedUsableCapacity_GiB,
                ConfiguredCapacity_GiB = estimatedUsableCapacity_GiB,
                MarketingCapacity_GB = allDriveSpace_GB
            };
        }

        /// <summary>
        /// Get the marketing capacity in GB for the specified drive
        /// </summary>
        /// <returns>The marketing capacity GB.</returns>
        /// <param name="drive">Drive.</param>
        private static int GetMarketingCapacity_GB(Drive drive)
        {
            // The explicit int cast drops any fractional part of the raw capacity.
            return (int) drive.CapacitySummary.RawMarketingCapacity.Value;
        }
        
        /// <summary>
        /// Estimates one drive group in this order: halve the group for mirroring, reserve spares,
        /// lay out data and parity on the remaining disks, then treat whatever is left as
        /// shelf-rounding spares.
        /// </summary>
        public static GaldaLor.Synergy.CommonMath.DriveCountAndCapacitySummary DetermineEstimatedDriveCountSummary(this StorageSystem system, CommonMath.DriveSummary driveSummary, int totalDisks)
        {
            CommonMath.Units.Proportion snapReserve = 0;
            int totalDisksInAggr = totalDisks;

            if (system.IsMirrored())
            {
                // Integer division gives each plex half the disks, for example 25 becomes 12. The
                // leftover disk then shows up in the shelf-rounding count.
                totalDisksInAggr = totalDisks/2;
            }

            // Spares are estimated for one plex's share; on a mirrored system they are doubled
            // again below.
            int tenativeAdjustedSparesPolicy = system.EstimateRequiredSpareCount(totalDisksInAggr, driveSummary);

            // Without a snapshot policy the snap reserve stays 0, so no capacity is held back.
            if (system.GetEffectivePolicy<SnapShotPolicy>() != null)
            {
              snapReserve = system.GetEffectivePolicy<SnapShotPolicy>().ExpectedAggregateSnapReserve;
            }

            var raidPolicy = system.GetEffectivePolicy<RaidPolicy>();
            CommonMath.DriveCountSummary driveCount = null;
            // A RAID policy that is not attached to a storage system sends the group down the
            // best-practice layout; otherwise the user's RAID size is used.
            if (raidPolicy.StorageSystem == null)
            {
                driveCount = system.DetermineSummaryFollowBestPractice(driveSummary,
                                                                       totalDisksInAggr - tenativeAdjustedSparesPolicy);
            }
            else
            {
                driveCount = system.DetermineSummaryFollowUserPrefered(driveSummary,
                                                                       totalDisksInAggr - tenativeAdjustedSparesPolicy);
            }
            
            if (system.IsMirrored())
            {
                // Example: 49 disks, mirrored, gives 24 per plex. If 2 spares are reserved and the
                // layout returns 18 data and 4 parity, the result is 4 policy spares, 22 mirror
                // disks, and 49−4−18−4−22 = 1 shelf-rounding spare.
                driveCount.PolicyBasedSpareCount = tenativeAdjustedSparesPolicy * 2;
                driveCount.MirrorCount = driveCount.DataCount + driveCount.ParityCount;
                driveCount.ShelfRoundingSpareCount = totalDisks - driveCount.PolicyBasedSpareCount - driveCount.DataCount - driveCount.ParityCount - driveCount.MirrorCount;
                
            }
            else
            {
                driveCount.PolicyBasedSpareCount = tenativeAdjustedSparesPolicy;
                // Every disk not reserved as a spare and not placed in a RAID group becomes a
                // shelf-rounding spare, including disks dropped by either layout path.
                driveCount.ShelfRoundingSpareCount = totalDisks - tenativeAdjustedSparesPolicy - driveCount.DataCount - driveCount.ParityCount;
            }               

            return new CommonMath.DriveCountAndCapacitySummary()
            {
                DriveCountSummary = driveCount,
                UsableCapacity_GiB = CalculateEstimatedCapacity(driveSummary, driveCount.DataCount, snapReserve),
                MarketingCapacity_GB = driveSummary.RawMarketingCapacity * totalDisks
            };

        }

        /// <summary>
        /// Fills full aggregates of LargestPossibleDriveCount while more than that remain. The rest
        /// is split across controllers only when no full aggregate was made, then one further
        /// aggregate takes what remains. Drives left over are counted as neither data nor parity.
        /// </summary>
        private static GaldaLor.Synergy.CommonMath.DriveCountSummary DetermineSummaryFollowBestPractice(this StorageSystem system, CommonMath.DriveSummary driveSummary, int driveCount)
        {   
            CommonMath.AggregateLimitFinder limitFinder = new CommonMath.AggregateLimitFinder(system.BoundPlatformIfKnown, driveSummary);
            
            int controllerCount = system.Controllers.Count;

            CommonMath.DriveCountSummary driveCountSummary = new CommonMath.DriveCountSummary(0, 0);
            int aggrCount = 0;
            
            // Example with largest 28 and smallest 5: 70 drives give two full aggregates, leaving
            // 14, which becomes a third aggregate because 14 > 5.
            while (driveCount > limitFinder.LargestPossibleDriveCount)
            {
                driveCountSummary += GetFakedAggrDriveCountSummary(limitFinder);            
                driveCount -= limitFinder.LargestPossibleDriveCount;
                aggrCount++;
            }
            
            if (driveCount >= limitFinder.SmallestPossibleDriveCount)
            {
                int driveCountToBeDivided = 0;
                // The split happens only for the first aggregate, and only if each controller
                // could get at least the smallest count. Example: 20 drives, 2 controllers,
                // smallest 5 gives an aggregate of 10.
                if (aggrCount == 0 && driveCount >= limitFinder.SmallestPossibleDriveCount * controllerCount)
                {
                    driveCountToBeDivided = driveCount / controllerCount;
                    limitFinder.SelectedDriveCount = driveCountToBeDivided;
                    driveCountSummary += GetFakedAggrDriveCountSummary(limitFinder);
                }

                // A remainder of at least SmallestPossibleDriveCount forms another aggregate. In
                // the 20-drive example, the remaining 10 forms a second aggregate of 10.
                if (driveCount - driveCountToBeDivided >= limitFinder.SmallestPossibleDriveCount)
                {
                    limitFinder.SelectedDriveCount = driveCount - driveCountToBeDivided;
                    driveCountSummary += GetFakedAggrDriveCountSummary(limitFinder);
                }
            }
            return driveCountSummary;
        }

        /// <summary>
        /// Lays out RAID groups of the policy's preferred size for this drive type, with two parity
        /// disks per group. Disks left over in a partial group are excluded from data.
        /// </summary>
        private static GaldaLor.Synergy.CommonMath.DriveCountSummary DetermineSummaryFollowUserPrefered(this StorageSystem system, CommonMath.DriveSummary driveSummary, int numberOfDisks)
        {
            
            CommonMath.AggregateLimitFinder limitFinder = new CommonMath.AggregateLimitFinder(system.BoundPlatformIfKnown, driveSummary);
        
            int raidGroupSize = system.GetEffectivePolicy<RaidPolicy>().GetCustomLimitOnRaidSizeByDriveType(driveSummary.DriveType);

            int wastedDiskCount = 0;
            
            // A size above the platform maximum falls back to the default RAID size. Min then
            // keeps the result within the maximum either way.
            if (raidGroupSize > limitFinder.RaidSizeMaximum)
            {
                raidGroupSize = limitFinder.RAIDBounds.DefaultSetting;
            }
            raidGroupSize = System.Math.Min(raidGroupSize, limitFinder.RaidSizeMaximum);

            // Example with size 16: 50 disks give 3 groups and a remainder of 2, which is wasted.
            // 52 disks leave 4, and 4 > 2 adds a fourth group.
            int raidGroupCount = numberOfDisks / raidGroupSize;
            //Based on better performance, we have change the algoriothem here that if has remaining, we add 1 for raidGroupCount
            if (numberOfDisks - raidGroupCount * raidGroupSize > 2)
            {
                raidGroupCount++;   
            }
            else
            {
                wastedDiskCount = numberOfDisks - raidGroupCount * raidGroupSize;
            }        

            int controllerCount = system.Controllers.Count;
            // A single group becomes one group per controller, so each controller gets its own
            // parity. Example: 10 disks and 2 controllers give 4 parity and 6 data.
            if (raidGroupCount == 1)
            {
                raidGroupCount = controllerCount;
            }
 
            // Parity is fixed at two per group here, unlike the best-practice path, which uses
            // ParityCountPerRaidGroup.
            int parityCount = raidGroupCount * 2;
 
            int dataCount = numberOfDisks - parityCount - wastedDiskCount;

            // When parity and wasted disks use up every disk, both data and parity are reported as
            // 0, and the caller counts the whole group as spares.
            if (dataCount <= 0)
            {
                parityCount = 0;
                dataCount = 0;
                wastedDiskCount = numberOfDisks;
            }

            return new CommonMath.DriveCountSummary(dataCount, parityCount);
        }


        private static CommonMath.Units.GiB CalculateEstimatedCapacity(CommonMath.DriveSummary driveSummary, int dataCount, CommonMath.Units.Proportion snapReserve)
        {
            if (dataCount > 0)
            {
                // Usable capacity equals per-disk yield times data disks times the share left
                // after snap reserve. For example, 10 data disks with a 0.05 reserve give 9.5
                // disks' worth of yield.
                return driveSummary.RightSizedCapacity.PerDiskYieldAfterOverheads() * dataCount * (1 - snapReserve);
            }
            else
            {
                return 0;
            }
        }


        /// <summary>
        /// True as soon as any controller of any system has at least one aggregate. Systems whose
        /// Controllers is null are skipped, but StorageSystems itself must not be null for ToList.
        /// </summary>
        public static bool HasAggregatesDefinedInModel(this ScenarioModel model)
        {
            bool hasAggregate = false;
            System.Linq.Enumerable.ToList<StorageSystem>(model.StorageSystems).ForEach(sys =>
                {
                    if (sys.Controllers != null)
                    {
                        if (System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(sys.Controllers, c => c.Aggregates != null && c.Aggregates.Count > 0)).Count > 0)
                        {
                            hasAggregate = true;
                        }
                    }
                });
            return hasAggregate;
        }

        /// <summary>
        /// Each system chooses measured or estimated figures on its own, so one model can mix both.
        /// The results are combined with the summary's + operator, starting from a default instance
        /// that is returned unchanged for an empty model.
        /// </summary>
        public static CommonMath.DriveCountAndCapacitySummary DetermineOrEstimateDriveCountAndCapacityForModel(this Things.ScenarioModel model)
        {
            CommonMath.DriveCountAndCapacitySummary driveCount = new CommonMath.DriveCountAndCapacitySummary();

            foreach(var system in model.StorageSystems)
            {
                driveCount = driveCount + system.DetermineOrEstimateDriveCountAndCapacitySummary();
            }

            return driveCount;
        }

        /// <summary>
        /// The RAID group count is rounded up, so a partial group still gets full parity. Example:
        /// 28 drives, RAID size 16 and 2 parity per group give 2 groups, 4 parity and 24 data.
        /// </summary>
        private static CommonMath.DriveCountSummary GetFakedAggrDriveCountSummary(CommonMath.AggregateLimitFinder limitFinder)
        {
            int raidGroupCount = limitFinder.SelectedDriveCount / limitFinder.SelectedRaidSize;
            if (limitFinder.SelectedDriveCount % limitFinder.SelectedRaidSize > 0)
            {
                raidGroupCount ++;
            }
            int parityCount = raidGroupCount * limitFinder.ParityCountPerRaidGroup;
            int dataCount = limitFinder.SelectedDriveCount - parityCount;
            return new CommonMath.DriveCountSummary(dataCount, parityCount);
        }

        /// <summary>
        /// Derives a RAID group count for the spare calculator, feeds it a per-controller drive
        /// count on two-controller systems, and doubles the calculator's answer to cover both
        /// controllers.
        /// </summary>
        public static int EstimateRequiredSpareCount(this StorageSystem system, int driveCount, CommonMath.DriveSummary driveSummary)
        {
            
            SpareDrivePolicy spareDrivePolicy = system.GetEffectivePolicy<SpareDrivePolicy>();
            
            
            CommonMath.AggregateLimitFinder limitFinder = new CommonMath.AggregateLimitFinder(system.BoundPlatformIfKnown, driveSummary);

            int requiredRaidGroupCount = 0;
            // More drives than one aggregate can hold, or enough for one aggregate per controller,
            // is treated as two RAID groups. A count at or below the smallest aggregate leaves the
            // group count at 0.
            if (driveCount > limitFinder.LargestPossibleDriveCount)
            {
                requiredRaidGroupCount = 2;
            } 
            else if(driveCount > limitFinder.SmallestPossibleDriveCount)
            {
                int controllerCount = system.Controllers.Count;
                if (controllerCount > 1 && driveCount >= limitFinder.SmallestPossibleDriveCount * controllerCount)
                {
                    requiredRaidGroupCount = 2;
                }
                else
                {
                    limitFinder.SelectedDriveCount = driveCount;
                    // Example: if SelectedRaidSize is 16, 20 drives give 1 group plus a remainder
                    // of 4. Because 4 > 2 the count rises to 2, the same rule the user-preferred
                    // layout uses.
                    requiredRaidGroupCount = driveCount / limitFinder.SelectedRaidSize;
                    if (driveCount % limitFinder.SelectedRaidSize > 2)
                    {
                        requiredRaidGroupCount ++;
                    }
                }
            }

            if (system.HasTwoControllers)
            {
                // Integer halving gives the per-controller share, for example 41 becomes 20. The
                // result is doubled again at the return.
                driveCount = driveCount / 2;
            }
                    

            CommonMath.Spares.ICalculateSpareDriveRequirements calculator;
            if (spareDrivePolicy.IsFollowBestPractice)
            {
                // The best-practice calculator receives the group count, the spares level, and an
                // entry-level flag that is true only for an embedded system with exactly one
                // shelf.
                calculator = new CommonMath.Spares.TR3838SpareCountCalculator()
                    {
                        RaidGroupCount = requiredRaidGroupCount,
                        IsQualifiedEntryLevelSystem = (system.IsEmbedded()
                        && system.Shelves.Count == 1),
                        SparesLevel = spareDrivePolicy.SparesLevel
                    };

            }
            else
            {
                // The manual calculator applies the policy's custom drives-per-spare ratio and its
                // minimum spares per drive type per controller.
                calculator = new CommonMath.Spares.ManualSpareCountCalculator()
                    {
                        CustomLimitOnDrivesPerSpare = spareDrivePolicy.CustomLimitOnDrivesPerSpare,
                        CustomMinimumSparesPerDriveTypePerController = spareDrivePolicy.CustomMinimumSparesPerDriveTypePerController
                    };
            }
            // The drive count is set through the shared interface after either calculator is
            // built, so both get the same per-controller figure.
            calculator.DriveCount = driveCount;

            if (!system.HasTwoControllers)
            {
                return calculator.QualifyingSparesRequired;
            }
            else
            {
                return calculator.QualifyingSparesRequired * 2;
            }
 
        }

        /// <summary>
        /// Summarizes the intended capacity
        /// </summary>
        /// <returns>The intended capacity.</returns>
        /// <param name="aggregate">Aggregate whose values will be used</param>
        public static CommonMath.AggregateDriveCountAndCapacitySummary SummarizeIntendedDriveCountsAndCapacities(this Aggregate aggregate)
        {
            // Works from the aggregate's intended drive capacity and intended drive count rather
            // than from the drives actually assigned to it.
            return CommonMath.RAID.PerformsRAIDCalculations.GetAggregateCapacityEstimate(aggregate.IntendedDriveCapacityInfo, aggregate.RAIDType, aggregate.RaidSize, aggregate.IntendedDriveCount, aggregate.SnapReserve, aggregate.IsSyncMirrored, aggregate.IsHybrid);
        }
    }
}
