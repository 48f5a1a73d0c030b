/*
 * Supplies the drive-specific parts to StorageSystemIsCompatibleWith. The sub-parts are the
 * system's physical drives, with other drive kinds dropped by OfType. The compared value is each
 * drive's PhysicalModelIfKnown row, and the compatible set is the bound platform's distinct drive
 * rows. Messages use "drive" as the sub-part description.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class StorageSystemIsCompatibleWithDrives : StorageSystemIsCompatibleWith<PhysicalDrive, DriveRow>
    {
        protected override IEnumerable<PhysicalDrive> GetSubPartsAndAddTargets(StorageSystem system)
        {
            return GetValueAndAddTargets(system, s => s.AllDrives).OfType<PhysicalDrive>();
        }

        protected override DriveRow GetSubPropertyAndAddTargets(PhysicalDrive drive)
        {
            // This runs once per drive before its model is read. The shelf's drive collection it
            // reads is discarded, so the call matters only for what GetValueAndAddTargets records.
            AddTargetToShelfDrivesCollectionForLaterIndirectValidation(drive);
            return GetValueAndAddTargets(drive, d => d.PhysicalModelIfKnown);
        }

        private void AddTargetToShelfDrivesCollectionForLaterIndirectValidation(PhysicalDrive drive)
        {
            GetValueAndAddTargets(drive, d => d.Shelf.Drives);
        }

        protected override IEnumerable<DriveRow> GetCompatiblePartInformation(BoundPlatformOSRow platformInfo)
        {
            return platformInfo.GetCompatibleDrives();
        }

        protected override string GetSubPartDescription()
        {
            return "drive";
        }
    }
}
