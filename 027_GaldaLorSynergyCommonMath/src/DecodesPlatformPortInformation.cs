using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.CommonMath
{
    /// <summary>
    /// Turns a platform's onboard (motherboard) port rows into port information: the ONTAP port
    /// label as identifier, and type and speed decoded from the port's media type name, such as
    /// "10GbE", "8Gb FC" or "6Gb SAS".
    /// </summary>
    public static class DecodesPlatformPortInformation
    {
        private static readonly Regex SpeedInGigabits = new Regex(@"(?<speed>\d+(\.\d+)?)\s*G", RegexOptions.IgnoreCase);

        public static IEnumerable<PortInformation> GetMotherboardPortInformation(PlatformModelRow platformModel)
        {
            return platformModel.GetPlatformPortsRows()
                .Select(port => new PortInformation
                {
                    Identifier = port.PlatformOntapPortLabelName,
                    Type = DecodePortType(port.MediaTypeRow == null ? null : port.MediaTypeRow.Name),
                    Speed = DecodeSpeed(port.MediaTypeRow == null ? null : port.MediaTypeRow.Name)
                })
                .ToList();
        }

        /// <summary>
        /// Converged (CNA/UTA) is tested first, as its names also mention FC and Ethernet; SAS
        /// before FC; anything with no known marker is Unknown.
        /// </summary>
        internal static PortType DecodePortType(string mediaTypeName)
        {
            if (string.IsNullOrEmpty(mediaTypeName)) return PortType.Unknown;
            string name = mediaTypeName.ToUpperInvariant();

            if (name.Contains("CNA") || name.Contains("UTA")) return PortType.CNAPort;
            if (name.Contains("SAS")) return PortType.SerialAttachedSCSI;
            if (name.Contains("FC")) return PortType.FibreChannel;
            if (name.Contains("GBE") || name.Contains("ETHERNET")) return PortType.Ethernet;
            return PortType.Unknown;
        }

        /// <summary>
        /// The first number followed by "G" gives the speed in Gb/s, e.g. "10GbE" is 10; 0 when
        /// the name carries none.
        /// </summary>
        internal static decimal DecodeSpeed(string mediaTypeName)
        {
            if (string.IsNullOrEmpty(mediaTypeName)) return 0m;
            Match match = SpeedInGigabits.Match(mediaTypeName);
            return match.Success ? decimal.Parse(match.Groups["speed"].Value, CultureInfo.InvariantCulture) : 0m;
        }
    }
}
