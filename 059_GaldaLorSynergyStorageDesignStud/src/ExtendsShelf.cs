/*
 * Extension methods that describe a shelf's drives and find drive models it could still take. For
 * mixing and grouping, drive models are told apart by PhysicalModelIfKnown.DriveId, but by
 * DriveRow equality when counting or filtering supported models. FindUnusedSupportedDriveModels
 * builds on FindSupportedDriveModels, which looks up the shelf model in compatibility data for the
 * system's bound platform.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport
{
    public static class ExtendsShelf
    {
        public static bool IsMixed(this Shelf shelf)
        {
            return shelf.Drives.Select(d => d.PhysicalModelIfKnown.DriveId).Distinct().Count() > 1;
        }

        /// <summary>
        /// Returns the first drive of each DriveId group as its representative, in first-seen
        /// order.
        /// </summary>
        public static IEnumerable<PhysicalDrive> DriveModels(this Shelf shelf)
        {
            if (shelf == null)
            {
                return Enumerable.Empty<PhysicalDrive>();
            }

            var collections = from d in shelf.Drives
                              group d by d.PhysicalModelIfKnown.DriveId into g
                              select g.First();
            return collections;
        }

        public static String DrivesDescription(this Shelf shelf)
        {

            // A mixed shelf lists one description per model, so two models give "A, B" from their
            // ShortCapacityAndSpeedDescription values.
            if (shelf.IsMixed())
            {
                return string.Join(", ", from d in shelf.DriveModels() select d.ShortCapacityAndSpeedDescription);
            }

            var drive = shelf.Drives.FirstOrDefault();
            if (drive == null)
            {
                return String.Empty;
            }
            return drive.ShortCapacityAndSpeedDescription;
        }

        public static int GetCountOfDriveModel(this Shelf shelf, DriveRow driveModel)
        {
            return shelf.Drives.Where(d => d.PhysicalModelIfKnown == driveModel).Count();
        }

        public static int GetEmptyDriveCount(this Shelf shelf)
        {
            // Free slots; for example, MaxDriveCount 24 with 20 drives gives 4.
            return shelf.MaxDriveCount - shelf.Drives.Count;
        }

        public static IEnumerable<DriveRow> FindSupportedDriveModels(this Shelf shelf)
        {
            var helper = new StorageSystemCompatibilityInformation(shelf.StorageSystem.BoundPlatformIfKnown);
            // Returns null, not an empty sequence, when the shelf model is unknown; the
            // compatibility helper is still built first.
            if (shelf.ShelfModelIfKnown == null)
            {
                return null;
            }
            else
            {
                return helper.SupportedDrivesByShelf[shelf.ShelfModelIfKnown];
            }
        }

        public static IEnumerable<DriveRow> FindUnusedSupportedDriveModels(this Shelf shelf)
        {
            // A shelf with no supported list yields an empty sequence.
            var supportedDrives = shelf.FindSupportedDriveModels() ?? Enumerable.Empty<DriveRow>();
            var assignedDrives = shelf.Drives.Select(dr => dr.PhysicalModelIfKnown);

            return from dm in supportedDrives
                   where !(assignedDrives.Contains(dm))
                   select dm;
        }
    }
}
