/*
 * Decides whether removing drives would take capacity from manually created aggregates, and
 * deletes shelves or drives. A drive counts as owned by a manual aggregate when its aggregate
 * exists, is not imported and is not auto-created; auto-created means a name starting with
 * "auto_aggr" or a dedicated root. IsAggregateAffectedIfDriveDeleted counts those drives on the
 * given shelves. It then counts the system drives that match the first shelf's first drive
 * capacity and are spares or in auto-created aggregates, and compares that pool with the deletion
 * count. The static deletion methods work in list order and call Delete on each model object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport
{
    public class DriveDeleteHelper
    {
        /// <summary>
        /// Set by the constructor; read only by SystemHasManualCreatedAggregate, since
        /// IsAggregateAffectedIfDriveDeleted takes its own system argument.
        /// </summary>
        private StorageSystem system;

        public DriveDeleteHelper(StorageSystem system)
        {
            this.system = system;
        }

        /// <summary>
        /// Deletes shelves in list order until numberOfDeletedShelves have gone. The counter is
        /// checked after each delete, so zero or a negative number never matches and every shelf is
        /// deleted.
        /// </summary>
        public static void RemoveShelfAndDrives(List<Shelf> shelves, int numberOfDeletedShelves)
        {
            var count = 0;
            foreach (var shelf in shelves)
            {
                shelf.Delete();
                count++;
                if (count == numberOfDeletedShelves)
                {
                    break;
                }
            }
        }

        private static bool CanShelfBeDeleted(List<Shelf> shelves)
        {
            // A shelf blocks deletion when any of its drives belongs to an imported aggregate.
            var dr = shelves.Where(s => s.Drives.ToList().Where(d => d.Aggregate != null && d.Aggregate.IsImported).Count() > 0);
            if (dr.Count() > 0)
            {
                return false;
            }
            return true;
        }

        public bool IsAggregateAffectedIfDriveDeleted(StorageSystem system, List<Shelf> shelves, int numberOfDrivesToBeDeleted)
        {
            var numberOfDrivesOwnedByManualAggr = GetNumberOfDrivesOwnedByManualAggregate(shelves);
            if (numberOfDrivesOwnedByManualAggr == 0)
            {
                return false;
            }

            var driveSummary = shelves.FirstOrDefault().Drives.FirstOrDefault().PhysicalModelIfKnown.GetCapacitySummary();
            var numberOfAvailableDrives = this.GetNumberOfAvailableDrives(system, driveSummary);
            // For example, 3 available drives and 5 to delete give -2, so manual aggregates are
            // reported as affected.
            if ((numberOfAvailableDrives - numberOfDrivesToBeDeleted) >= 0)
            {
                return false;
            }
            return true;
        }

        private int GetNumberOfDrivesOwnedByManualAggregate(IEnumerable<Shelf> shelves)
        {
            var shelveArray = shelves.ToList();
            int sum = 0;
            shelveArray.ForEach(s => sum += s.Drives.Where(d => d.Aggregate != null && !this.IsAggrAutoCreated(d.Aggregate) && !d.Aggregate.IsImported).Count());
            return sum;
        }

        private int GetNumberOfAvailableDrives(StorageSystem system, DriveSummary driveSummary)
        {
            var drives = system.AllDrives.Where(d => d.CapacitySummary.Equals(driveSummary)).Where(d => 
            d.Role.Equals("spare") || this.IsAggrAutoCreated(d.Aggregate));
            return drives.Count();
        }

        private bool IsAggrAutoCreated(Aggregate aggr)
        {
            return ((aggr != null) && (aggr.Name.StartsWith("auto_aggr") || aggr.IsDedicatedRoot));
        }

        private bool SystemHasManualCreatedAggregate()
        {
            if (system.HasAggregatesDefined())
            {
                bool hasManualAggr = false;
                Action<Controller> hasManualAggregate = (Controller c) =>
                {
                    if (c.Aggregates != null && c.Aggregates.Count > 0)
                    {
                        // Unlike IsAggrAutoCreated, this test does not treat dedicated root
                        // aggregates as automatic.
                        var manuals = from a in c.Aggregates
                                  where ((!a.Name.StartsWith("auto_aggr")) && (!a.IsImported))
                                  select a;
                        if (manuals.Count() > 0)
                        {
                            hasManualAggr = true;
                        }
                    }
                };
                system.Controllers.ToList().ForEach((c) => hasManualAggregate(c));
                return hasManualAggr;
            }
            
            return false;
        }

        public static void DeleteDrives(Shelf shelf, int numberOfDeletedDrives, DriveRow driveRow = null)
        {
            // Starts at 1, so the check count <= numberOfDeletedDrives allows exactly
            // numberOfDeletedDrives deletions; for example, 2 deletes the first two matching
            // drives. A null driveRow matches every drive.
            var count = 1;
            shelf.Drives.ToList().Where(dr =>((driveRow == null) || (driveRow == dr.PhysicalModelIfKnown))).ToList().ForEach(d =>
            {
                if (count <= numberOfDeletedDrives)
                {
                    d.Delete();
                    count++;
                }
            });
        }
    }
}
