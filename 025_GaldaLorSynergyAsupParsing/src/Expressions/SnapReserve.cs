/*
 * Patterns for the snapshot reserve sections, one for volumes and one for aggregates, each
 * capturing the name, reserve percent and size in k-bytes.
 */
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    public static class SnapReserve
    {
        /// <summary>
        /// The greedy name gives back the trailing colon, so vol holds the name without it.
        /// </summary>
        public static readonly Regex LookForVolumeDetails
            = new Regex(@"# SNAP-RESERVE
            # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE20090808101/SNAP-RESERVE
            Volume\s+
            (?<vol>(\S+))
            :\s+current\s+snapshot\s+reserve\s+is\s+
            (?<snapreserve>(\d+))
            %\s+or\s+
            (?<bytes>(\d+))\s+k-bytes.", RegexOptions.IgnorePatternWhitespace
            );
    }

    /// <summary>
    /// Same shape as the volume pattern but keyed on the word Aggregate, capturing aggr instead of
    /// vol.
    /// </summary>
    public static class SnapReserveA
    {
        public static readonly Regex LookForAggregateDetails
            = new Regex(@"# SNAP-RESERVE-A
            # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE20090808101/SNAP-RESERVE-A
            Aggregate\s+
            (?<aggr>(\S+))
            :\s+current\s+snapshot\s+reserve\s+is\s+
            (?<snapreserve>(\d+))
            %\s+or\s+
            (?<bytes>(\d+))\s+k-bytes.", RegexOptions.IgnorePatternWhitespace
            );
    }
}
