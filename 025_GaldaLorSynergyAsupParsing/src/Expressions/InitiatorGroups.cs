/*
 * Patterns for initiator-group listings: a group header line, an optional separate OS type line,
 * and member lines. The leading '#' lines in each pattern are regex comments.
 */
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    public static class InitiatorGroups
    {
        /// <summary>
        /// 'ESX (FCP) (ostype: default):' gives igroup_name 'ESX', igroup_type 'FCP' and os_type
        /// 'default'. Without the ostype part, os_type stays empty.
        /// </summary>
        public static readonly Regex LookForIGroupNameAndType =
            new Regex(@"# INITIATOR-GROUPS
              # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE2009080810371/INITIATOR-GROUPS
              # ESX (FCP) (ostype: default):
              # or AUBNEVSP (FCP):
                (?<igroup_name>\S+)
                \s+\((?<igroup_type>\S+)\)
                (\s+\(ostype:\s+(?<os_type>\S+)\))?
            ", RegexOptions.IgnorePatternWhitespace);

        public static readonly Regex LookForIGroupOSType =
            new Regex(@"# INITIATOR-GROUPS
              # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE2009080810371/INITIATOR-GROUPS
                OS\s+Type\:\s+(?<os_type>\S+)
            ", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// The 'Member:' label is optional, and the bracketed status must be either 'not logged in'
        /// or 'logged in on:' with its list; only the member name is captured.
        /// </summary>
        public static readonly Regex LookForIGroupMembers =
            new Regex(
                @"# INITIATOR-GROUPS
              # Test data: http://asup-archive.example/asupdw/asupEmails/20090808/AE2009080810371/INITIATOR-GROUPS
                ^(\s+)?(Member\:)?
                \s+(?<igroup_member>\S+)
                \s+\(((not\s+logged\s+in)|(logged\s+in\s+on:\s+(((\S+(\s+))+)?)?(\S+)))\)
            ", RegexOptions.IgnorePatternWhitespace);
    }
}
