/*
 * Decides whether the drives in a set of shelves may be removed, and removes them while rebuilding
 * any aggregate that lost drives. CanDriveDeleted checks aggregates only in manual mode and warns
 * the user through a message box. DeleteDrivesAndReAllocateAggregateIfNeeded records the affected
 * aggregates, deletes the shelves, drops shelves left without a Model, then recreates each
 * recorded aggregate. In auto mode it also refills any remaining spares. Every step reads the
 * system and the auto-build setting passed to the constructor. The aggregates must be recorded
 * before the shelves are deleted, because the record is taken from the drives they hold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using Action = System.Action;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.StorageWorkBench.Model;
using System.Windows;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    public class DriveDeleteHelper
    {
        StorageSystem system;
        /// <summary>
        /// Selects the auto or manual aggregate mode, which changes how drives are counted and
        /// whether aggregates are rebuilt automatically.
        /// </summary>
        AutoAggregateBuildSetting aggrAutoSetting;

        public DriveDeleteHelper(StorageSystem system, AutoAggregateBuildSetting isAggrAutoBuild)
        {
            this.system = system;
            this.aggrAutoSetting = isAggrAutoBuild;
        }

        /// <summary>
        /// The check runs only in manual mode with aggregates defined; otherwise deletion is
        /// allowed at once. A refusal names the volume group or the aggregate, depending on whether
        /// the system is E-Series.
        /// </summary>
        public bool CanDriveDeleted(List<Shelf> shelves, int numberOfDrivesToBeDeleted)
        {
            if (!aggrAutoSetting.AutoAggregateBuild && system.HasAggregatesDefined())
            {
                if (IsAggregateAffectedIfDriveDeleted(system, shelves, numberOfDrivesToBeDeleted))
                {
                    var aggrTerm = this.system.IsESeries() ? "volume group" : "aggregate";
                    string message = String.Format("Drives are assigned to {0}. You need to remove {0} first!", aggrTerm);
                    MessageBox.Show(message, "Drives Are Assigned", MessageBoxButton.OK);
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }

        public bool CanDriveDeleted(ShelfGroup shelfgroup, int numberOfShelfDeleted)
        {
            // The drive count is the first shelf's MaxDriveCount times the shelves deleted: for
            // example, 24 × 2 = 48. First throws if the group has no shelves.
            return CanDriveDeleted(shelfgroup.Shelves.ToList<Shelf>(), shelfgroup.Shelves.ToList<Shelf>().First<Shelf>().MaxDriveCount * numberOfShelfDeleted);
        }

        public void DeleteDrivesAndReAllocateAggregateIfNeeded(ShelfGroup shelfGroup, int numberOfDeletedShelves)
        {
            if (aggrAutoSetting.AutoAggregateBuild)
            {
                ExtendsModelObjectsToSupportAggregateBuild.RemoveNonImportedAggregate(system);
            }
            // Taken before the shelves are deleted, while the drives still show which aggregates
            // they belong to.
            List<RecordedAggrDriveInfo> affectedAggregates = GetAggregatesAffectedByDriveDeleting(shelfGroup.Shelves.ToList<Shelf>());
            RemoveShelfAndDrives(shelfGroup.Shelves.ToList<Shelf>(), numberOfDeletedShelves);
            // Iterating a ToList copy lets shelves be removed from shelfGroup.Shelves without
            // changing the collection being enumerated.
            shelfGroup.Shelves.ToList<Shelf>().ForEach(s =>
            {
                if (s.Model == null)
                {
                    shelfGroup.Shelves.Remove(s);
                }
            });
            // Each recorded aggregate is deleted and then recreated from the drives that remain.
            foreach (var item in affectedAggregates)
            {
                ReAssignDriveToAggregates(item);
            }
            // AggregateBuilder runs only when at least one drive with the role "spare" is left to
            // fill.
            if (aggrAutoSetting.AutoAggregateBuild && system.AllDrives.Where(d => d.Role.Equals("spare")).Count() > 0)
            {
                var builder = new AggregateBuilder(system);
                builder.FillWithAggregates(aggrAutoSetting.RootAggregate, null);
            }
        }

        /// <summary>
        /// Shelves are deleted in list order until the count is reached. The counter starts at 1
        /// after the first delete, so a count of 0, a negative count or a count above the list size
        /// never matches and every shelf is deleted.
        /// </summary>
        public static void RemoveShelfAndDrives(List<Shelf> shelves, int numberOfDeletedShelves)
        {
            var deletedShelves = 0;
            foreach (var shelf in shelves)
            {
                shelf.Delete();
                deletedShelves++;
                if (deletedShelves == numberOfDeletedShelves)
                {
                    break;
                }
            };
        }

        public static void RemoveShelfAndDrives(ShelfGroup shelfgroup)
        {
           RemoveShelfAndDrives(shelfgroup.Shelves.ToList<Shelf>(), shelfgroup.NumberOfShelves);
        }

        #region ReAssignment

        /// <summary>
        /// Each distinct aggregate is recorded once, in the order its first drive is met across the
        /// shelves.
        /// </summary>
        public List<RecordedAggrDriveInfo> GetAggregatesAffectedByDriveDeleting(List<Shelf> shelves)
        {
            List<RecordedAggrDriveInfo> aggregates = new List<RecordedAggrDriveInfo>();
            shelves.ForEach(s =>
                s.Drives.ToList<PhysicalDrive>().ForEach(d =>
                {
                    if (d.Aggregate != null)
                    {
                        if (aggregates.Where(a => a.Aggregate.Equals(d.Aggregate)).Count() == 0)
                        {
                            aggregates.Add(new RecordedAggrDriveInfo(d.Aggregate));
                        }
                    }
                }));
            return aggregates;
        }
        private bool CanShelfBeDeleted(List<Shelf> shelves)
        {
            var aggrDrivesInOtherShelve = shelves.Where(s => s.Drives.ToList<PhysicalDrive>().Where(d => d.Aggregate != null && d.Aggregate.IsImported).Count() > 0);
            if (aggrDrivesInOtherShelve.Count() > 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Returns false when no counted drive in the shelves belongs to an aggregate. Otherwise,
        /// deletion is safe only if enough matching drives remain: with 10 available and 12 to
        /// delete, 10 − 12 &lt; 0 gives true.
        /// </summary>
        public bool IsAggregateAffectedIfDriveDeleted(StorageSystem system, List<Shelf> shelves, int numberOfDrivesToBeDeleted)
        {
            var numberOfDrivesInShelves = shelves.Select(s => s.Drives.Count).Sum();
            var numberOfDrivesOwnedByAggr = GetNumberOfDrivesOwnedByManualAggregate(shelves);
            if (numberOfDrivesOwnedByAggr == 0)
            {
                return false;
            }
            // The media to match is taken from the first drive of the first shelf.
            var physicalModel = shelves.FirstOrDefault<Shelf>().Drives.FirstOrDefault().PhysicalModelIfKnown;
            var driveSummary = physicalModel.GetCapacitySummary();
            var availableDrivesMatchMedia = GetNumberOfAvailableDrives(system, driveSummary);
            if (availableDrivesMatchMedia - numberOfDrivesToBeDeleted >= 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// In auto mode, drives in auto-created aggregates are not counted, since the builder
        /// recreates those aggregates.
        /// </summary>
        private int GetNumberOfDrivesOwnedByManualAggregate(IEnumerable<Shelf> shelves)
        {
            int sum = 0;
            if (aggrAutoSetting.AutoAggregateBuild)
            {
                shelves.ToList<Shelf>().ForEach(s => sum += s.Drives.Where(d => d.Aggregate != null && !IsAggrAutoCreated(d.Aggregate)).Count());
            }
            else
            {
                shelves.ToList<Shelf>().ForEach(s => sum += s.Drives.Where(d => d.Aggregate != null).Count());
            }
            return sum;
        }

        private void ReAssignDriveToAggregates(RecordedAggrDriveInfo record)
        {
            // The aggregate's settings are copied before Delete so that it can be rebuilt with the
            // same name, RAID layout and options.
            var controller = record.Aggregate.Controller;
            var raid = record.Aggregate.RAIDType;
            var raidSize = record.Aggregate.RaidSize;
            var aggrName = record.Aggregate.Name;
            var aggrType = record.Aggregate.AggrType;
            var snapReserve = record.Aggregate.SnapReserve;
            // A sync-mirrored aggregate is rebuilt with two plexes.
            var mirrorCount = (record.Aggregate.IsSyncMirrored) ? 2 : 1;
            var builder = new AggregateBuilder(controller.StorageSystem);
            record.Aggregate.Delete();
            // The first drive group on the same controller whose drive summary equals the recorded
            // one is used. If no group matches, the aggregate stays deleted.
            var mp = builder.GetDriveGroupsForController(controller).ToList().Where(group => group.GetOverallDriveSummary().Equals(record.DriveSummary)).FirstOrDefault();
            if (mp != null)
            {
                // The count is capped at the smaller of the group size and the recorded drive
                // count: a group of 20 and a record of 14 give 14.
                var driveCount = (mp.Count > record.NumberOfDrives) ? record.NumberOfDrives : mp.Count;
                // With fewer drives than one RAID group needs, no aggregate is recreated.
                if (driveCount>= raidSize)
                {
                    var aggregatePlan = builder.BuildNewAggregatePlan(
                           mp,
                           raid,
                           raidSize,
                           driveCount,
                           record.Aggregate.AggrType,
                           0,
                           mirrorCount);
                    var aggr = aggregatePlan.CreatePlannedAggregateAndPolicySpares(aggrName);
                    // AggrType and SnapReserve are set again on the new aggregate, keeping the
                    // values copied before the deletion.
                    aggr.AggrType = aggrType;
                    aggr.SnapReserve = snapReserve;
                }
            }
        }

        /// <summary>
        /// In auto mode, drives of the matching capacity that sit in auto-created aggregates count
        /// as available. In manual mode, only matching spares count.
        /// </summary>
        private int GetNumberOfAvailableDrives(StorageSystem system, DriveSummary driveSummary)
        {
            if (this.aggrAutoSetting.AutoAggregateBuild)
            {
                return system.AllDrives.Where(d => ((PhysicalDrive)d).PhysicalModelIfKnown.GetCapacitySummary().Equals(driveSummary)).Where(d => IsAggrAutoCreated(d.Aggregate)).Count();
            }
            else
            {
                return system.AllDrives.Where(d => ((PhysicalDrive)d).PhysicalModelIfKnown.GetCapacitySummary().Equals(driveSummary)).Where(d => d.Role.Equals("spare")).Count();
            }
        }

        private bool IsAggrAutoCreated(Aggregate aggr)
        {
            // Auto-created means a name starting with "auto_aggr" or a dedicated root aggregate.
            // This is always false in manual mode or for a null aggregate.
            return (aggrAutoSetting.AutoAggregateBuild && aggr != null && (aggr.Name.StartsWith("auto_aggr") || aggr.IsDedicatedRoot));
        }

        #endregion
    }
}
