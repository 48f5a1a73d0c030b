/*
 * One pattern that takes only the volume name from the rows of a deduplication status listing.
 */
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    public static class SisStat
    {
        /// <summary>
        /// Units are optional, so rows from both sample tables fit, for example
        /// '/vol/lab_filer_linux_vms  247 GB  238 GB  49 %' and '/vol/Software  Enabled  Idle  Idle
        /// for' plus a duration. When a unit is absent, the two whitespace runs around it need at
        /// least two spaces.
        /// </summary>
        public static readonly Regex LookForVolumeInformation =
            new Regex(@"# qtree status
            # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE2009080810007/SIS-STAT
            #
            # ===== SIS STAT =====
            # Path                                 Allocated          Saving          %Saved
            # /vol/lab_filer_data_disks          430 GB           72 GB            14 %
            # /vol/lab_filer_linux_vms           247 GB          238 GB            49 %

            #    Path                           State      Status     Progress
            # /vol/Prod_Servers_DS_NFS       Enabled    Idle       Idle for 06:33:34
            # /vol/RCUDemoDS                 Disabled   Idle       Idle for 6678:55:48
            # /vol/Software                  Enabled    Idle       Idle for 06:33:34

            ^/vol/(?<vol_name>\S+)\s+\S+\s+(GB|MB|KB)?\s+\S+\s+(GB|MB|KB)?\s+\S+(\s+%)?", RegexOptions.IgnorePatternWhitespace);
    }
}
