/*
 * Two patterns for the df space-savings listing, one for each column layout. Each takes the volume
 * name between '/vol/' and the trailing slash, plus the used, saved and percent columns.
 */
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    public class DFS
    {
        /// <summary>
        /// Five-column layout: '/vol/UsersMelbourne/ 152144816 0 34583300 19%' gives used
        /// 152144816, compressed 0, saved 34583300 and saved_pct 19. A four-column row has one
        /// number too few before '%' and fails.
        /// </summary>
        public static readonly Regex LookForVolumeConsumptionFormat1 =
            new Regex(@"# DF
              # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE2009080810007/DF-S
              # ===== DF-S =====
              # Filesystem                used       compressed         a-sis     %saved
              # /vol/vol0/              958404                0             0         0%
              # /vol/UsersMelbourne/  152144816                0      34583300        19%


              ^(/vol/)(?<vol>(\S+))/
                \s+(?<used>\d+)
                \s+(?<compressed>\d+)
                \s+(?<saved>\d+)
                \s+(?<saved_pct>\d+)%", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// Four-column layout with no compressed column. A five-column row fails here because its
        /// third number is followed by a space rather than '%', so at most one of the two formats
        /// matches any row.
        /// </summary>
        public static readonly Regex LookForVolumeConsumptionFormat2 =
            new Regex(@"# DF
              # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE2009080810007/DF-S
              # ===== DF-S =====
              # Filesystem                used       saved     %saved
              # /vol/vol0/              958404            0         0%
              # /vol/UsersMelbourne/  152144816     34583300        19%

              ^(/vol/)(?<vol>(\S+))/
                \s+(?<used>\d+)
                \s+(?<saved>\d+)
                \s+(?<saved_pct>\d+)%", RegexOptions.IgnorePatternWhitespace);
    }
}
