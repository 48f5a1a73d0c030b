/*
 * Holds a single pattern shared by the volume and aggregate snapshot schedule sections.
 */
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    /// <summary>
    /// The type group tells whether a line is about a Volume or an Aggregate, name takes the text
    /// before the colon, and snapsched keeps every token after it.
    /// </summary>
    public class SnapSched
    {
        public SnapSched()
        {
        }

        /// <summary>
        /// LookForVolumeOrAggregateDetails
        ///  test case AE20090808101
        /// </summary>
        public static readonly Regex LookForVolumeOrAggregateDetails
            = new Regex(@"# SNAP-SCHED/SNAP-SCHED-A
            # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE20090808101/SNAP-SCHED
            # Or 
            # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE20090808101/SNAP-SCHED-A
            (?<type>(Volume|Aggregate))\s+
            (?<name>(\S+))
            :\s+(?<snapsched>((\S+(\s+)?))*)", RegexOptions.IgnorePatternWhitespace
            );
    }
}
