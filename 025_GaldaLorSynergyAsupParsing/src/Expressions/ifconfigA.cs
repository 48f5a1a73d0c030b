/*
 * Patterns for interface configuration output: interface header lines with flags and MTU, VLAN
 * header lines, and inet lines with an address and netmask.
 */
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.Asup.Parsing.Expressions
{
    public class ifconfigA
    {
        public static readonly Regex LookForPortInformation =
            new Regex(@"^\s*(?<port_name>\S+)(-(?<number>\d+))?:\s+flags=(\S+)\<\S+\>\s+mtu\s+(?<mtu>\d+)", RegexOptions.IgnorePatternWhitespace);

        /// <summary>
        /// The hyphen is required here, so 'e0a-10: flags=...' gives port_name 'e0a' and number
        /// '10'.
        /// </summary>
        public static readonly Regex LookForVLANInformation =
            new Regex(@"^\s*(?<port_name>\S+)-(?<number>\d+):\s+flags=(\S+)\<\S+\>\s+mtu\s+(?<mtu>\d+)", RegexOptions.IgnorePatternWhitespace);

        public static readonly Regex LookForIPAddressAndNetMask =
            new Regex(@"^\s*inet\s+(?<ip_address>\S+)\s+netmask\s(?<netmask>\S+)", RegexOptions.IgnorePatternWhitespace);
    }
}
