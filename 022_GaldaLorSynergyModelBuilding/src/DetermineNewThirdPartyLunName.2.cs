using System.Linq;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Building
{
    /// <summary>
    /// Selects a new name for a third party lun.
    /// The name will be chosen based on a simplistic model, such as a standard first name followed by n, where n is an incremental positive integer.
    /// </summary>
    public static class DetermineNewThirdPartyLunName
    {
        /// <summary>
        /// Determines how many luns are named in the specefied drive set.
        /// </summary>
        public static int GetNumberOfNamedLunsInDriveSet(ThirdPartyDriveSet driveset)
        { return driveset.Drives.Where(drive => (drive.Name != null) && (drive.Name.Length > 0)).Count(); }

        /// <summary>
        /// Determines wether a requested lun name is already assigned to a third party drive in the specified drive set.
        /// </summary>
        public static bool IsDuplicatedLunName(ThirdPartyDriveSet driveset, string lunName)
        {
            bool isDuplicate = false;
            foreach (ThirdPartyDrive drive in driveset.Drives)
            {
                // Comparison is exact and case-sensitive, and a drive with a null name never
                // matches.
                if (lunName.Equals(drive.Name))
                {
                    isDuplicate = true;
                    break;
                }
            }
            return isDuplicate;
        }

        /// <summary>
        /// Provides a unique and suggested lun name for a third party drive in the specified drive set.
        /// </summary>
        public static string DetermineLunName(ThirdPartyDriveSet driveset)
        {
            // Start from the count of named drives, not from 1: with 3 named drives the first try
            // is "lun4", so a set named in order usually needs no further search.
            int postfix = GetNumberOfNamedLunsInDriveSet(driveset);
            string name = string.Format("lun{0}", postfix + 1);
            // The count is only a starting guess; names can be out of sequence or custom, so keep
            // stepping until no drive in the set uses the name. For example, drives "lun2" and
            // "lun4" give count 2, so "lun3" is tried first and is free.
            while (IsDuplicatedLunName(driveset, name))
            {
                postfix += 1;
                name = string.Format("lun{0}", postfix + 1);
            }
            return name;
        }
    }
}
