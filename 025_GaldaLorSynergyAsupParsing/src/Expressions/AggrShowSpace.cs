/*
 * Two patterns for the volume table of an aggregate space listing: one spots the 'Volume Allocated
 * Used Guarantee' heading, the other takes each row's name, allocated and used kilobytes without
 * the KB suffix, and guarantee.
 */
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    public static class AggrShowSpace
    {
        public static readonly Regex LookForVolumeHeading =
            new Regex(@"^Volume
                \s+Allocated
                \s+Used
                \s+Guarantee", RegexOptions.IgnorePatternWhitespace);

        public static readonly Regex LookForVolumeDetails =
            new Regex(@"^(?<volume>\S+)
                \s+(?<allocated>\d+)KB
                \s+(?<used>\d+)KB
                \s+(?<guarantee>\S+)", RegexOptions.IgnorePatternWhitespace);
    }
}
