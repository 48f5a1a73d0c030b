/*
 * Names a new drive in a third-party drive set "lunN": it counts the drives with non-empty names,
 * proposes that count plus one, and raises the number until no drive already has the name.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Building
{
    public static class DetermineNewThirdPartyLunName
    {
        public static int GetNumberOfNamedLunsInDriveSet(ThirdPartyDriveSet driveset)
        {
            // Null and empty names are not counted.
            return driveset.Drives.Where(
                drive => drive.Name != null && drive.Name.Length > 0
                ).Count();
        }

        public static bool IsDuplicatedLunName(ThirdPartyDriveSet driveset, string lunName)
        {
            bool isDuplicated = false;


            foreach (var drive in driveset.Drives)
            {
                // Calling Equals on lunName lets drives with null names compare false instead of
                // throwing. The match is case-sensitive.
                if (lunName.Equals(drive.Name))
                {
                    isDuplicated = true;
                    break;
                }
            }

            return isDuplicated;
        }

        public static string DetermineLunName(ThirdPartyDriveSet driveset)
        {
            int count = GetNumberOfNamedLunsInDriveSet(driveset);

            var nextName = string.Format("lun{0}", count + 1);

            // Example: drives "lun1" and "lun3" give a count of 2. "lun3" is taken, so the result
            // is "lun4".
            while (IsDuplicatedLunName(driveset, nextName))
            {
                count++;
                nextName = string.Format("lun{0}", count + 1);
            }

            return nextName;
        }
    }
}
