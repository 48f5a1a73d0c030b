/*
 * Checks that a stack holding SSD drives does not mix in other drive types on older ONTAP. The
 * ValidateStackShelves base calls ValidateShelves only for a stack that has shelves.
 * ValidateShelves gathers the distinct drive classes across those shelves and stops with a debug
 * note when none is SSD or when the bound platform is unknown. Otherwise it raises an error when
 * more than one class is present and the platform version is below 8.1.1.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Validates that a stack containing shelves with SSD drives also contain no other shelves.
    /// </summary>
    public class StackWithSolidStateDrivesIsHomogenous : ValidateStackShelves
    {
        protected override void ValidateShelves(Core.ModelSupport.INotifiableCollection<Shelf> shelves)
        {
            // Shelves whose known model name is "DS4246" are left out of the drive-type set;
            // shelves with no known model stay in.
            var driveTypes = GetDistinctDriveTypes(shelves.Where((Shelf s) => s.ShelfModelIfKnown == null || !"DS4246".Equals(s.ShelfModelIfKnown.ShelfName)));
            if (!DriveTypeMixContainsSSD(driveTypes))
            {
                Add.Debug("stack has no SSD; homogeneity check does not apply");
                return;
            }
            // First() has a shelf to return because the base returns early for an empty stack. The
            // platform comes from the first shelf's storage system, even when that shelf was
            // excluded above.
            var boundPlatform = shelves.First().StorageSystem.BoundPlatformIfKnown;
            if (boundPlatform == null)
            {
                Add.Debug("can't check SSD stack mixing: bound platform is not known");
                return;
            }
            var ontapver = OntapVersion.FromVersionString(boundPlatform.Version);
            // Example: types {SSD, SAS} on version 8.0 give an error; the same mix on 8.1.1 or
            // later, or {SSD} alone, passes.
            if (driveTypes.Count() > 1 && ontapver < OntapVersion.FromVersionString("8.1.1"))
            {
                Add.Error("stacks containing SSD shelves must not contain other drive types");
            }
        }

        private bool DriveTypeMixContainsSSD(IEnumerable<DriveType> types)
        {
            return types.Contains(DriveType.SSD);
        }

        private List<DriveType> GetDistinctDriveTypes(IEnumerable<Shelf> shelves)
        {
            return shelves.SelectMany(GetDrives).Select(GetDriveType).Distinct().ToList();
        }

        private IEnumerable<PhysicalDrive> GetDrives(Shelf shelf)
        {
            return GetValueAndAddTargets(shelf, s => s.Drives);
        }

        private DriveType GetDriveType(PhysicalDrive drive)
        {
            return GetValueAndAddTargets(drive, d => d.DriveClass);
        }

        protected override string GetMessageForForNoShelves()
        {
            return "stack has no shelves; can't cross-check drive type homogeneity";
        }
    }
}
