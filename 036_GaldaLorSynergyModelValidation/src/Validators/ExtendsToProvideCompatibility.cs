/*
 * Extension methods that read compatibility rows and classify drives by shelf model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public static class ExtendsToProvideCompatibility
    {
        public static IEnumerable<DriveRow> GetCompatibleDrives(this BoundPlatformOSRow boundPlatform)
        {
            // Distinct removes repeats when several bound rows point to the same drive row.
            return boundPlatform.GetBoundPlatformOSDriveRows().Select(osd => osd.DriveRow).Distinct();
        }

        public static IEnumerable<DriveRow> GetCompatibleDrives(this ShelfRow row)
        {
            return row.GetBoundShelfDriveRows().Select(osd => osd.DriveRow).Distinct();
        }

        public static string RespectiveDMCardPartNumberMask(this Card card)
        {
            Controller controller = card.Controller as Controller;
            // The filter keeps only part numbers equal to card.PartNumberMask, so after Distinct
            // there is at most one value and SingleOrDefault returns either that part number or
            // null.
            string dmCardPartNumber = controller.StorageSystem.BoundPlatformIfKnown.GetBoundPlatformOSCardRows()
                .Where(c => c.CardRow.PartNumber.Equals(card.PartNumberMask))
                .Select(c => c.CardRow.PartNumber).Distinct().SingleOrDefault();
            return dmCardPartNumber;
        }

        public static bool ContainsAnyDS4486Shelves(this IEnumerable<Drive> drives)
        {
            return drives.AssociatedDS4486Shelves().Any();
        }

        /// <summary>
        /// Shelves are not de-duplicated, so three drives on one DS4486 shelf yield that shelf
        /// three times. Any in ContainsAnyDS4486Shelves stops at the first match.
        /// </summary>
        public static IEnumerable<Shelf> AssociatedDS4486Shelves(this IEnumerable<Drive> drives)
        {
            return drives.OfType<PhysicalDrive>().Select(d => d.Shelf).Where(s => s.ShelfModelIfKnown.GetClass() == ShelfClass.DS4486);
        }

        public static bool ContainsAnyDS4246Shelves(this IEnumerable<Drive> drives)
        {
            return drives.AssociatedDS4246Shelves().Any();
        }

        public static IEnumerable<Shelf> AssociatedDS4246Shelves(this IEnumerable<Drive> drives)
        {
            return drives.OfType<PhysicalDrive>().Select(d => d.Shelf).Where(s => s.ShelfModelIfKnown.GetClass() == ShelfClass.DS4246);
        }
    }
}
