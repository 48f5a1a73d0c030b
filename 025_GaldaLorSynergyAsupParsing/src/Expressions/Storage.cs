/*
 * Patterns for lines of a storage listing: channel headers, bracketed drive addresses, disk
 * devices, secondary names and shelf serial numbers.
 */
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    public static class Storage
    {
        public static readonly Regex ChannelIdentifier =
            new Regex(@"^Channel:\s+(?<channel>\S+)", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// Only the bracketed number is captured, as address; the four columns after it must be
        /// present for the line to match.
        /// </summary>
        public static readonly Regex DriveLine =
            new Regex(@"^\[\s*(?<address>\d+)\]\s+\d+\s+\S+\s+\d+\s+\d+", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// device keeps the full name and channel keeps the part before the first dot: 'Disk:
        /// 0a.16' gives device '0a.16' and channel '0a'.
        /// </summary>
        public static readonly Regex DiskDevice =
            new Regex(@"^Disk:\s+(?<device>((?<channel>[^.]+)\.\S+))", RegexOptions.IgnorePatternWhitespace);

        public static readonly Regex SecName =
            new Regex(@"Sec\sName:\s+(?<channel>[^.]+)\.\S+", RegexOptions.IgnorePatternWhitespace);

        public static readonly Regex ShelfSerialNumber =
            new Regex(@"Shelf\sS\/N:\s+(?<serial_number>\S+)", RegexOptions.IgnorePatternWhitespace);
    }
}
