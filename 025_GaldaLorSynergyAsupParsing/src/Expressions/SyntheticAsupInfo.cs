/*
 * Patterns for system identity lines: system and partner IDs, model, serial number, release, I/O
 * expansion module, host adapter slots and switch ports. Several use numbered groups instead of
 * names, so their matches must be read by group number.
 */
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    public static class SyntheticAsupInfo
    {
        /// <summary>
        /// Groups 1 to 4 are the system ID, its bracketed text, the partner ID and its bracketed
        /// text. LookForSystemIdOnly needs the line to end right after the first bracket, so no
        /// line matches both patterns.
        /// </summary>
        public static readonly Regex LookForSystemIdWithPartnerDetails =
            new Regex(@"^\s*System\sID:\s*(\d+)\s*\(([^)]+)\);\s*partner\sID:\s*(\S+?)\s*\(([^)]+)\)\s*$", RegexOptions.IgnorePatternWhitespace);

        public static readonly Regex LookForSystemIdOnly = 
            new Regex(@"^\s*System\sID:\s*(\d+)\s*\(([^)]+)\)\s*$", RegexOptions.IgnorePatternWhitespace);

        public static readonly Regex LookForModelName =
            new Regex(@"^\s*Model\sName:\s*(\S+)", RegexOptions.IgnorePatternWhitespace);

        public static readonly Regex LookForUnknownSystemModel =
            new Regex(@"^\s*slot\s0:\sSystem\sBoard.*\(([^)]+)\)", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// 'System' or 'Backplane' before 'Serial Number:' is optional; group 1 is the first token
        /// after the colon.
        /// </summary>
        public static readonly Regex LookForSystemSerialNo =
            new Regex(@"^\s*(?:System|Backplane)?\s?Serial\sNumber:\s*(\S+)", RegexOptions.IgnorePatternWhitespace);
        
        /// <summary>
        /// Group 1 is the release, and group 2 is any single extra word before the colon, including
        /// its leading space.
        /// </summary>
        public static readonly Regex LookForSystemVersion =
            new Regex(@"^\s*(?:GaldaLor|Data\sONTAP)\sRelease\s(\S+)(\s+\S+)?:", RegexOptions.IgnorePatternWhitespace);

        public static readonly Regex LookForIOExpansionModule =
            new Regex(@"IOXM\s+Status:\spresent", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// adapter_type is greedy but backs off enough to leave 'Host Adapter' and the channel;
        /// channel is digits with an optional lowercase letter.
        /// </summary>
        public static readonly Regex HostAdapterChannel =
            new Regex(@"slot\s
            (?<slot>\d+):\s+
            (?<adapter_type>.+)\s+
            Host\sAdapter\s+
            (?<channel>[0-9]+[a-z]?)\s*", RegexOptions.IgnorePatternWhitespace);

        public static readonly Regex LookForSwitchPortDetail =
            new Regex(@"\s*Switch\sPort:\s*(?<name>[^:]+):(?<port>\d+)", RegexOptions.IgnorePatternWhitespace);
    }
}
