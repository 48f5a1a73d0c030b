/*
 * Regular expressions for an aggregate status section: heading, per-aggregate first line,
 * continuation lines of status and key=value options, volume list and plex lines. Each uses
 * IgnorePatternWhitespace, so the '#' sample lines inside a pattern are comments, not text to
 * match.
 */
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    public static class AggrStatus
    {
        /// <summary>
        /// The line must open with the name and one of five listed states; status is text without
        /// '=' and needs trailing whitespace before the options.
        /// </summary>
        public static readonly Regex LookForAggregateDetails
            = new Regex(@"
              # AGGR-STATUS
              # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE2009080810036/AGGR-STATUS
              ^(?<aggr>\S+)
              \s+(?<state>online|restricted|iron_restricted|offline|failed)
              \s+(?<status>(?:[^=]+)\s+)
              \s+(?<options>(\S+\s+)*\S+)", RegexOptions.IgnorePatternWhitespace
            );

        public static readonly Regex LookForAggregateStatusAndOptions
            = new Regex(@"
              # AGGR-STATUS
              # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE2009080810036/AGGR-STATUS
              ^(?<options>(?:((\S\s?)+\=+(\S\s?)+)(\s+(\S\s?)+\=+(\S\s?)+\s+)?))|
              ^(?<status>(?:[^=]+))\s+(?<options>(?:(?:((\S\s?)+\=+(\S\s?)+)(\s+(\S\s?)+\=+(\S\s?)+)?)))", RegexOptions.IgnorePatternWhitespace
            );

        public static readonly Regex LookForAggregateVolumeLine
            = new Regex(@"# Volumes: system, va01NU_001, va01NW_002
            Volumes:\s+(?<vol>(\S+\,?\s?)*)", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// Splitting "system, vol1" gives "system" and " vol1"; the space after each comma stays on
        /// the piece.
        /// </summary>
        public static readonly Regex AggregateVolumeLineSplitter
            = new Regex(@"# system, va01NU_001, va01NW_002
            ,", RegexOptions.IgnorePatternWhitespace);

        public static readonly Regex LookForPlexInfoLine
            = new Regex(@"# Plex /aggr0/plex0: online, normal, active
              \bPlex\s+/", RegexOptions.IgnorePatternWhitespace);

        public static readonly Regex LookForHeadingLine
            = new Regex(@"\s*Aggr\s+State\s+Status\s+Options", RegexOptions.IgnorePatternWhitespace);
    }
}
