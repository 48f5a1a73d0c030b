/*
 * Patterns for rows of the aggregate df listing, with sizes in kbytes. The '#' lines inside each
 * pattern are comments under IgnorePatternWhitespace and show sample rows; they do not affect
 * matching.
 */
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    public static class DFA
    {
        public static readonly Regex LookForAggregateSnapshotDetails =
            new Regex(@"# DF-A
              # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE2009080810037/DF-A
              # ===== DF-A =====
              #Aggregate               kbytes       used      avail capacity                 
              #aggr0/.snapshot              0          0          0     ---%              

              ^(?<aggr>(\S+))/.snapshot
                \s+(?<size>\d+)
                \s+(?<used>\d+)
                \s+(?<avail>\d+)
                \s+(?<capacity>\S+)%", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// Capacity must be digits before '%', so the sample '---%' snapshot row fails here. A
        /// snapshot row with a numeric capacity would still match, with aggr ending in
        /// '/.snapshot', so LookForAggregateSnapshotDetails has to be tried first to tell the two
        /// apart.
        /// </summary>
        public static readonly Regex LookForAggregateDetails =
            new Regex(@"# DF-A
              # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE2009080810037/DF-A
              # ===== DF-A =====
              #Aggregate               kbytes       used      avail capacity  
              #aggr0               1378505780 1096310856  282194924      80%

              ^(?<aggr>(\S+))
                \s+(?<size>\d+)
                \s+(?<used>\d+)
                \s+(?<avail>\d+)
                \s+(?<capacity>\d+)%", RegexOptions.IgnorePatternWhitespace);
    }
}
