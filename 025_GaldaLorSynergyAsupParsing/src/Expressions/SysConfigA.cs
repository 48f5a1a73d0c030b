/*
 * Patterns for system configuration output: disk rows, host adapter slots, the I/O expansion
 * module, release, serial number with host name, switch ports, FC-to-SAS bridges, shelf lines,
 * model name and slot numbers. HostAdapterChannel, LookForIOExpansionModule and
 * LookForSwitchPortDetail match exactly as their namesakes in SyntheticAsupInfo do.
 * LookForSystemVersion here differs only by naming its groups.
 */
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    public static class SysConfigA
    {
        /// <summary>
        /// For the sample disk row, device_number is '16' and serial is the bracketed text at the
        /// end. A device on a switch may carry a 'name:digit' prefix, captured as switch_name. The
        /// serial may also be 'Not available' or begin with digits and a space.
        /// </summary>
        public static readonly Regex LookForDiskDetails =
            new Regex(@"# SYSCONFIG-D
            # Test data: http://asup-archive.example/asupdw/asupEmails/20090101/AE200901015/SYSCONFIG-A
            #
            # 16  : GALDALOR   X276_FAL9E288F10 NA05 272.0GB 520B/sect (DH07P840B7WL)
            # 17  : GALDALOR   X276_FAL9E288F10 NA05 272.0GB 520B/sect (DH07P840B7ML)
            ^(\s+)?(?<device_number>(?<switch_name>\S+:\d)?\S+) # 16
            (\s+)?(?<col2>:) # :
            \s+(?<vendor>[^(Tape:)|^(Medium\s+Changer:)]\S+|COMPAQ) # GALDALOR
            \s+(?<model_identifier>\S+) # X276_FAL9E288F10
            \s+(?<col5>\S+) # NA05
            \s+(?<col6>\S+) # 272.0GB
            \s+(?<col7>\S+) # 520B/sect
            \s+\((?<serial>(Not\s+available\.?)|(((\d+)\s+)?([A-Z0-9-]+)))\) # (DH07P840B7WL)", RegexOptions.IgnorePatternWhitespace);

        public static readonly Regex HostAdapterChannel =
            new Regex(@"slot\s
            (?<slot>\d+):\s+
            (?<adapter_type>.+)\s+
            Host\sAdapter\s+
            (?<channel>[0-9]+[a-z]?)\s*", RegexOptions.IgnorePatternWhitespace);
        
        public static readonly Regex LookForIOExpansionModule =
            new Regex(@"IOXM\s+Status:\spresent", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// version takes the release token; version_type takes any extra word before the colon,
        /// with its leading space, or is empty.
        /// </summary>
        public static readonly Regex LookForSystemVersion =
            new Regex(@"^\s*(?:GaldaLor|Data\sONTAP)\sRelease\s(?<version>(\S+))(?<version_type>(\s+\S+)?):", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// serial_number must be all digits, and host_name is the bracketed text after it.
        /// </summary>
        public static readonly Regex LookForSystemSerialNumber =
            new Regex(@"\s*System\s+Serial\s+Number:\s+(?<serial_number>\d+)\s+\((?<host_name>\S+)\)", RegexOptions.IgnorePatternWhitespace);

        public static readonly Regex LookForSwitchPortDetail =
            new Regex(@"\s*Switch\sPort:\s*(?<name>[^:]+):(?<port>\d+)", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// switchname and port are filled only when the device field starts with 'name:port.'.
        /// Otherwise only bridgeserialnumber is set, taken from the field after the two skipped
        /// columns that follow ATTO.
        /// </summary>
        public static readonly Regex LookForFCToSASBridgeDetail =
            new Regex(@"((?<switchname>\S+): # C4UKLDSY3AF: 
                (?<port>\d+)\.)?\S+\s*: # 5.126L0            :
                \s*ATTO\s* # ATTO
                \S+\s+ # FibreBridge6500N
                \S+\s+ # 1.50
                (?<bridgeserialnumber>\S+) # FB6500N104423", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// The two layouts share the shelfnumber and module names, so either alternative fills
        /// them; only the switch-attached form sets switch_name.
        /// </summary>
        public static readonly Regex LookForShelfNumberLine =
            new Regex(@"Shelf\s+(?<shelfnumber>\d+):\s+(?<module>\S+)|(?<switch_name>\S+:\d).shelf(?<shelfnumber>\d+)\s+:\s+(?<module>\S+)", RegexOptions.IgnorePatternWhitespace);

        public static readonly Regex LookForModelName =
            new Regex(@"\s*Model\s+Name:\s+(?<model_name>\S+)", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// Matches any 'slot N:' line whatever follows it, unlike HostAdapterChannel, which needs
        /// 'Host Adapter' and a channel.
        /// </summary>
        public static readonly Regex LookForSlotNumber =
            new Regex(@"slot\s
            (?<slot>\d+):\s+", RegexOptions.IgnorePatternWhitespace);
    }
}
