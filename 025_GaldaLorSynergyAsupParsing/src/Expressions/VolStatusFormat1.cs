/*
 * Patterns for the volume status section: a heading, each volume's first line, continuation lines
 * with status and options, indented setting lines, and the containing aggregate, clone list and
 * UUID lines.
 */
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    public static class VolStatusFormat1
    {
        /// <summary>
        /// Status is one or more lowercase tokens of letters, digits, '_' or '-', joined by ", ";
        /// options are optional, so a line with only name, state and status still matches.
        /// </summary>
        public static readonly Regex LookForVolumeDetails
            = new Regex(@"# vol status
              # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE2009080810036/VOL-STATUS
              ^\s*(?<vol>\S+)
              \s+(?<state>online|restricted|iron_restricted|offline)
              \s+(?<status>([^=][a-z0-9_-]+\,\s)*[^=][a-z0-9_-]+)
              (\s+(?<options>(\S+\s+)*\S+))?", RegexOptions.IgnorePatternWhitespace
            );

        /// <summary>
        /// The third alternative accepts status text with nothing after it, which the aggregate
        /// version of this pattern lacks.
        /// </summary>
        public static readonly Regex LookForVolumeStatusAndOptions
            = new Regex(@"# vol status
              # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE2009080810036/VOL-STATUS
              ^(?<options>(?:((\S\s?)+\=+(\S\s?)+)(\s+(\S\s?)+\=+(\S\s?)+\s+)?))|
              ^(?<status>(?:[^=]+))\s+(?<options>(?:(?:((\S\s?)+\=+(\S\s?)+)(\s+(\S\s?)+\=+(\S\s?)+)?)))|
              ^(?<status>(?:[^=]+))\s+(?<options>\s*)", RegexOptions.IgnorePatternWhitespace
            );

        /// <summary>
        /// The aggregate name is taken from between single quotes, or the literal &lt;N/A&gt; is
        /// captured as aggr.
        /// </summary>
        public static readonly Regex LookForContainingAggregate
            = new Regex(@"# Containing aggregate: 'aggr0'
              Containing\s+aggregate:\s+('(?<aggr>([^']+))')|(?<aggr>\<N/A\>)", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// Only lines starting with one or more tabs match.
        /// </summary>
        public static readonly Regex LookForVolumeAutoDeleteAndSizeSettings
            = new Regex(@"# vol status
              # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE2009080810036/VOL-STATUS
              ^(?<settings>(?:\t+((\S\s?)+\=+(\S\s?)+)(\s+(\S\s?)+\=+(\S\s?)+)?))", RegexOptions.IgnorePatternWhitespace);

        public static readonly Regex LookForVolumeHasClones
            = new Regex(@"Volume\shas\sclones:\s(?<clone_name>((\,\s)?\S+)*\S+)");

        public static readonly Regex LookForHeadingLine
            = new Regex(@"\s*Volume\s+State\s+Status\s+Options");

        public static readonly Regex LookForVolumeUUID
            = new Regex(@"\s*Volume\sUUID:\s(?<uuid>\S+)", RegexOptions.IgnorePatternWhitespace);
    }
}
