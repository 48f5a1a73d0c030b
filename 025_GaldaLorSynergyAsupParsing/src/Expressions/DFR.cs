/*
 * Patterns for volume rows of a df listing, split into plain volumes and their .snapshot rows. The
 * '#' lines are regex comments that hold sample rows, so only the final lines take part in
 * matching.
 */
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    public class DFR
    {
        /// <summary>
        /// The '/' required just before the spaces keeps the sample .snapshot rows out.
        /// '/vol/lab_filer_win_vms/  524288076 ...' gives vol 'lab_filer_win_vms', and mountedon
        /// keeps the full '/vol/lab_filer_win_vms/'.
        /// </summary>
        public static readonly Regex LookForVolumeDetails =
            new Regex(@"# DF
              # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE2009080810007/DF-R
              # ===== DF-R =====
              # Filesystem              kbytes       used      avail   reserved  Mounted on
              # /vol/vol0/            25165824    1557908   23607916          0  /vol/vol0/
              # /vol/lab_filer_win_vms/  524288076  220425152  303862924          0  /vol/lab_filer_win_vms/

              ^(/vol/)(?<vol>(\S+))/
                \s+(?<size>\d+)
                \s+(?<used>\d+)
                \s+(?<avail>\d+)
                \s+(?<reserved>\S+)
                \s+(?<mountedon>\S+)", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// Here reserved must be digits, and mountedon drops the /vol/ prefix and the /.snapshot
        /// suffix. '/vol/vol0/.snapshot 6291456 3662580 2628876 0 /vol/vol0/.snapshot' gives vol
        /// and mountedon both 'vol0', with size 6291456.
        /// </summary>
        public static readonly Regex LookForVolumeSnapshotDetails =
            new Regex(@"# DF
              # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE2009080810007/DF-R
              # ===== DF-R =====
              # Filesystem              kbytes       used      avail   reserved  Mounted on
              # /vol/vol0/            25165824    1557908   23607916          0  /vol/vol0/
              # /vol/lab_filer_win_vms/  524288076  220425152  303862924          0  /vol/lab_filer_win_vms/
              # /vol/vol0/.snapshot    6291456    3662580    2628876          0  /vol/vol0/.snapshot

              ^(/vol/)(?<vol>(\S+))/.snapshot
                \s+(?<size>\d+)
                \s+(?<used>\d+)
                \s+(?<avail>\d+)
                \s+(?<reserved>\d+)
                \s+(/vol/)(?<mountedon>(\S+))/.snapshot", RegexOptions.IgnorePatternWhitespace);
    }
}
