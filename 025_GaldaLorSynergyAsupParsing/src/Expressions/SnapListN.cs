/*
 * Patterns for a per-volume snapshot listing: one reads the 'Volume' heading that starts each
 * volume's block, the other reads each snapshot row under it.
 */
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    public static class SnapListN
    {
        public static readonly Regex LookForVolumeInformation =
            new Regex(@"# qtree status
            # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE2009080810007/SNAP-LIST-N
            #
            # Volume vol0
            # working...

            # date          name
            # ------------  --------
            # Aug 08 19:00  hourly.0   

            ^Volume\s(?<vol_name>\S+)", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// Any line with four whitespace-separated fields matches, read as month, day, time and
        /// snapshot name, with an optional bracketed option. In the sample, the heading,
        /// 'working...', column-title and dash lines have two fields or fewer, so they fail.
        /// </summary>
        public static readonly Regex LookForSnapShotDetails =
            new Regex(@"# qtree status
            # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE2009080810007/SNAP-LIST-N
            #
            # Volume vol0
            # working...

            # date          name
            # ------------  --------
            # Aug 08 19:00  hourly.0   

            ^(?<month>\S+)
             \s+(?<day>\S+)
             \s+(?<time>\S+)
             \s+(?<name>\S+)
             (\s+\((?<option>\S+)\))?", RegexOptions.IgnorePatternWhitespace);
    }
}
