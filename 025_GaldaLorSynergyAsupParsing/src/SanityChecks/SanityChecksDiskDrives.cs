/*
 * Checks one disk drive row after parsing. Model and capacity checks run first; the path then
 * splits on whether the drive both fails the model pattern and has no shelf bay. Other drives must
 * have a bay, should belong to a shelf and must not sit in a raid0 aggregate; drives in that case
 * must not have a parity role and must sit in a raid0 aggregate, when a raidtype is known. A
 * failing model identifier can still pass by vendor, a storage model starting with V, or a
 * capacity, speed and shelf match in the data manager.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GaldaLor.Synergy.CommonMath;
using BoundShelfDriveRow = GaldaLor.Synergy.Data.DM.BoundShelfDriveRow;
using DiskDriveRow = GaldaLor.Synergy.Model.Portability.PortableModel.DiskDriveRow;

namespace GaldaLor.Synergy.Asup.Parsing.SanityChecks
{
    public class SanityChecksDiskDrives : SanityChecksOneAspect<DiskDriveRow>
    {
        /// <summary>
        /// Builds the description used in failure messages from the device, serial and model
        /// columns, joined with ", ".
        /// </summary>
        private string DriveInfo
        {
            get
            {
                List<string> list = new List<string>();
                list.Add(RowPuller.PullRow("device", SUT, "ImportedDevice"));
                list.Add(RowPuller.PullRow("serial", SUT, "ImportedSerialNumber"));
                list.Add(RowPuller.PullRow("model", SUT, "ImportedModelIdentifier"));
                return string.Join(", ", list.ToArray());
            }
        }

        public override void Check()
        {
            CheckImportedModelIdentifier();
            CheckImportedRightSizedCapacity_KiB();
            CheckImportedPhysicalCapacity_KiB();
            if (!CanIgnoreShelfMembershipIfNoDiskDrive())
            {
                CheckDriveBay();
                CheckShelfMembership();
                CheckDiskDriveForRaidType(false, "raid0");
            }
            else
            {
                CheckDiskDriveRole();
                CheckDiskDriveForRaidType(true, "raid0");
            }
        }

        /// <summary>
        /// equal true requires the aggregate's raidtype to be raidType; equal false forbids it. A
        /// drive with no known raidtype passes either way.
        /// </summary>
        private void CheckDiskDriveForRaidType(bool equal, string raidType)
        {
            var driveRaidType = GetDriveRaidType();
            if (string.IsNullOrEmpty(driveRaidType))
                return;
            if (equal)
            {
                if (driveRaidType != raidType)
                    ThrowInvalidRaidTypeFailure(raidType);
            }
            else if (driveRaidType == raidType)
            {
                ThrowInvalidRaidTypeFailure(raidType);
            }
        }

        private void ThrowInvalidRaidTypeFailure(string raidType)
        {
            Fail("Drive has invalid raid type ({0}) [{1} Aggregate: {2}]", raidType, DriveInfo, SUT.RaidGroupRow.AggregateRow.Name);
        }

        /// <summary>
        /// Walks drive to RAID group to aggregate and reads the raidtype key from the aggregate's
        /// comma-delimited options; a missing RAID group id, aggregate, options string or key, or
        /// an empty value, all yield an empty string.
        /// </summary>
        private string GetDriveRaidType()
        {
            if (SUT.IsNull("RaidGroupId"))
                return string.Empty;
            var row = SUT.RaidGroupRow.AggregateRow;
            if (row == null)
                return string.Empty;
            if (row.IsCommaDelimitedOptionsNull())
                return string.Empty;
            var kvPairs = new CommaDelimitedDictionary(row.CommaDelimitedOptions);
            if (kvPairs.ContainsKey("raidtype"))
            {
                if (string.IsNullOrEmpty(kvPairs["raidtype"]))
                    return string.Empty;
                return kvPairs["raidtype"].ToString();
            }
            return string.Empty;
        }

        private void CheckDiskDriveRole()
        {
            if (SUT.IsRoleNull())
                return;
            if (SUT.Role.Equals("parity") || SUT.Role.Equals("dparity"))
            {
                Fail("Drive role is not data ({0})", DriveInfo);
            }
        }

        private void CheckImportedRightSizedCapacity_KiB()
        {
            if(!SUT.IsRoleNull())
                CheckImportedCapacity(SUT.Role, "right sized", SUT.ImportedRightSizedCapacity_KiB);
        }

        private void CheckImportedPhysicalCapacity_KiB()
        {
            if(!SUT.IsRoleNull())
                CheckImportedCapacity(SUT.Role, "physical", SUT.ImportedPhysicalCapacity_KiB);
        }

        /// <summary>
        /// Drives with role unowned are exempt; any other role fails when the capacity is exactly
        /// zero. Both callers skip a drive whose role is null.
        /// </summary>
        private void CheckImportedCapacity(string role, string capacityName, decimal capacity)
        {
            if (role.Equals("unowned")) return;
            if (capacity == 0)
            {
                Fail("Imported {0} capacity is zero ({1})", capacityName, DriveInfo);
            }
        }

        /// <summary>
        /// Unanchored, so the X, digits, '_' sequence may appear anywhere: "X123_ABC" and "ZX1_Q"
        /// both match, "X_123" does not.
        /// </summary>
        static Regex asupDriveModelMatcher = new Regex(
@"X[0-9]+_\S+"
            );

        private static bool IsImportedModelIdentifierOK(string identifier)
        {
            return asupDriveModelMatcher.Match(identifier).Success;
        }

        private void CheckImportedModelIdentifier()
        {
            if (SUT.IsImportedModelIdentifierNull())
                Fail("Imported model identifier is null ({0})", DriveInfo);
            // Ignores are tried left to right and stop at the first true one, so the data-manager
            // lookup, which may add a warning, runs only after the vendor, V-series and pattern
            // checks have all failed.
            if (CanIgnoreImportedModelIdentifierCheckForOtherVendor() || CanIgnoreImportedModelIdentifierCheckForVSeries() ||
                IsImportedModelIdentifierOK(SUT.ImportedModelIdentifier) || CheckIfMatchedDriveAvailableInDM())
                return;

            Fail("Drive model identifier doesn't look right ({0})", DriveInfo);
        }

        /// <summary>
        /// Without a shelf there is no shelf type to compare, so no match. Otherwise a data-manager
        /// drive matches when its right-sized capacity and speed equal the imported values and it
        /// is bound to a shelf whose name equals this drive's shelf model name.
        /// </summary>
        private bool CheckIfMatchedDriveAvailableInDM()
        {
            if (SUT.ShelfRow == null)
                return false;
            var matchedDriveInDM = Parent.DataManager.Drive
                .Where(dd => dd.RightSizedCapacity_KiB == SUT.ImportedRightSizedCapacity_KiB
                    && dd.DriveSpeed == SUT.ImportedDriveSpeed
                    && dd.GetBoundShelfDriveRows().Cast<BoundShelfDriveRow>().Where(sr => sr.ShelfRow.ShelfName == SUT.ShelfRow.ShelfModel.ShelfName).Count() > 0);
            // The query is deferred, so Count and FirstOrDefault each run it; the first match
            // supplies type, speed and part description for the warning.
            var count = matchedDriveInDM.Count();
            if (count > 0)
            {
                var foundDrive = matchedDriveInDM.FirstOrDefault();
                var moreInfoDriveDM = foundDrive.DriveType + " | " + foundDrive.DriveSpeed + " | " + foundDrive.PartDescription ;
                Parent.AddWaring(
                    "Drive [{0}] is reporting an invalid model number. We’ve matched it to an [{1}] by its capacity, rotational speed, and shelf type.",
                    DriveInfo,
                    moreInfoDriveDM
                    );
            }
            return count > 0;
        }

        private void CheckDriveBay()
        {
            if (SUT.IsShelfBayNull())
                Fail("Drive shelf bay is null ({0})", DriveInfo);
        }

        private void CheckShelfMembership()
        {
            if (SUT.IsShelfIdNull())
                Parent.AddWaring("Drive does not belong to shelf ({0})", DriveInfo);
        }

        /// <summary>
        /// The expression reduces to !isOK &amp;&amp; IsShelfBayNull(): true only for a drive whose
        /// model fails the pattern and that has no bay.
        /// </summary>
        private bool CanIgnoreShelfMembershipIfNoDiskDrive()
        {
            var isOK = IsImportedModelIdentifierOK(SUT.ImportedModelIdentifier);
            return !isOK && (isOK || SUT.IsShelfBayNull());
        }

        /// <summary>
        /// The model check applies only when the vendor is GALDALOR (any case). A null vendor or
        /// any other vendor skips it.
        /// </summary>
        private bool CanIgnoreImportedModelIdentifierCheckForOtherVendor()
        {
            if (SUT.IsImportedVendorNull())
                return true;
            if (SUT.ImportedVendor.ToString().ToUpper().Equals("GALDALOR"))
                return false;
            return true;
        }

        /// <summary>
        /// Reads ImportedVendor without a null test; it is reached only after
        /// CanIgnoreImportedModelIdentifierCheckForOtherVendor has returned false, which rules out
        /// a null vendor.
        /// </summary>
        private bool CanIgnoreImportedModelIdentifierCheckForVSeries()
        {
            // GALDALOR drives in a storage system whose imported model starts with "V" skip the
            // model check.
            if (SUT.ImportedVendor.ToString().ToUpper().Equals("GALDALOR") && SUT.StorageSystemRow.ImportedModel.StartsWith("V"))
                return true;
            return false;
        }
    }
}
