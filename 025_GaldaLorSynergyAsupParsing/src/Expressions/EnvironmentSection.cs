/*
 * Patterns for the environment and shelf sections. They cover block start lines that name a
 * channel or adapter; shelf, module, product and serial lines; per-channel shelf address mappings;
 * and SES device paths. Several of them capture a channel identifier that ChannelIdentifier can
 * then sort into an adapter channel or a switch port.
 */
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    public static class EnvironmentSection
    {
        /// <summary>
        /// The adapter form is tried first: an optional 'v', digits, and an optional lowercase
        /// letter. Anything ending in ':digits' counts as a switch channel. The pattern has no
        /// anchors, so it can match inside a longer string.
        /// </summary>
        public static readonly Regex ChannelIdentifier =
            new Regex(
                @"(?<channel>
                  (?<adapter_channel>v?[0-9]+[a-z]?)
                 |(?<switch_channel>.+:[0-9]+)
              )", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// '\S+[^:]' needs at least two characters and backtracks so that a trailing colon is left
        /// out: 'Environment for channel 0a:' gives channel_identifier '0a'.
        /// </summary>
        public static readonly Regex ChannelBlockStartLine =
            new Regex(
                @"Environment\s+for\s+
              (?<channel_or_adapter>channel|adapter)
              \s+
              (?<channel_identifier>\S+[^:])", RegexOptions.IgnorePatternWhitespace);

        public static readonly Regex ShelfChannelLine =
            new Regex(@"Channel:\s+(?<channel_identifier>\S+[^:])\s*$", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// Anchored at both ends, so the line may hold nothing but 'Shelf:' and a number.
        /// </summary>
        public static readonly Regex ShelfNumberLine =
            new Regex(@"^\s*Shelf:\s+(?<shelfNumber>[0-9]+)\s*$");

        public static readonly Regex ModuleTypeLine =
            new Regex(@"Module\stype:\s+(?<module_type>[^;]+)");

        public static readonly Regex ProductIdentificationLine =
            new Regex(@"\s*product identification=(?<shelf_type>.+)");

        public static readonly Regex ProductSerialNumberLine =
            new Regex(@"\s*Product Serial Number: (?<shelf_serial>\S+)");

        /// <summary>
        /// The bracketed text between 'Shelf mapping' and 'for channel' must be present but is not
        /// captured; 'for channel 0a:' gives channel '0a'.
        /// </summary>
        public static readonly Regex ShelfMappingStartLine =
            new Regex(
                @"\s*Shelf\smapping
              \s\([^)]+\)\s+ # stuff in brackets
              for\s+channel\s+
              (?<channel>\S+[^:]):", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// addresses keeps the rest of the line; ListOfNumbers can then pull out a comma-separated
        /// run such as '1, 2, 3'.
        /// </summary>
        public static readonly Regex ShelfMappingLine =
            new Regex(
                @"\s*
              Shelf\s+(?<shelf_number>[0-9]+):
              \s+
              (?<addresses>.*)", RegexOptions.IgnorePatternWhitespace);

        public static readonly Regex ListOfNumbers =
            new Regex(@"(?<list_of_numbers>(?:[0-9]+,\s*)*[0-9]+)");

        public static readonly Regex NewShelfBlockHeader =
            new Regex(
                @"Channel:\s+
              (?<channel>\S+[^:])\s+
              Shelf:\s+
              (?<shelf>\d+)\s+", RegexOptions.IgnorePatternWhitespace);

        public static readonly Regex ShelfSerialNumberInBlockHeader =
            new Regex(
                @"Shelf\sSerial\sNumber:\s+
              (?<serial>\S+)", RegexOptions.IgnorePatternWhitespace);

        public static readonly Regex ModuleTypeInBlockHeader =
            new Regex(
                @"Module\stype:\s+
             (?<module_type>\S+)", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// The second column must be digits or 'X' and the third digits or 'Ok'; only the first
        /// column is captured.
        /// </summary>
        public static readonly Regex DriveLineInNewShelfBlock =
            new Regex(@"^\s*(?<device>\S+)\s+(\d+|X)\s+(\d+|Ok)");

        /// <summary>
        /// channel runs up to the first dot, and an optional second dot-separated part becomes
        /// shelf_number; a closing dot is required.
        /// </summary>
        public static readonly Regex SESLocalPathLine =
            new Regex(@"SES\s*device\s*path:\s*(local\s*access:\s*)?(?<channel>[^.]+)(\.(?<shelf_number>[^.]+))?\.");

        /// <summary>
        /// Layout with an 'L' marker: 'SES device path: 0a.99L3.' gives channel '0a', chunk '99'
        /// and shelf_number '3'.
        /// </summary>
        public static readonly Regex SESLocalPathLineNew =
            new Regex(
                @"SES\s*device\s*path:\s*(local\s*access:\s*)?(?<channel>[^.]+)\.(?<chunk>[^L]+)L(?<shelf_number>[^.]+)");
    }
}
