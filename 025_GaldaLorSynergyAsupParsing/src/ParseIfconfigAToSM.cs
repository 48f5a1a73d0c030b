/*
 * Turns interface listing lines into port and VLAN settings on the sending controller's model. The
 * constructor registers LookForPortorVLANInformation as NextLineHandler. Each line that handler
 * gets is tested against VLAN, port and address patterns and passed to one extractor. currentPort
 * and currentVLAN carry state between lines, so an address line is applied to whichever port or
 * VLAN header came before it.
 */
using System;
using System.Text.RegularExpressions;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Asup.Parsing.Expressions;
using System.Linq;

namespace GaldaLor.Synergy.Asup.Parsing
{
    namespace SectionToSMParsers
    {
        public class ParseIfconfigAToSM : ParseAsupSectionsToSM
        {
            /// <summary>
            /// Port named by the latest port or VLAN line, or null when that name matched no
            /// IDerivableNetworkPort on the controller.
            /// </summary>
            private IDerivableNetworkPort currentPort;
            /// <summary>
            /// VLAN built from the latest VLAN line that had a number; a port line resets it to
            /// null.
            /// </summary>
            private VLAN currentVLAN;

            public ParseIfconfigAToSM(AsupToSMParser parser, string content) : base(parser, content)
            {
                NextLineHandler = LookForPortorVLANInformation;
            }

            private void LookForPortorVLANInformation(string line) {
				if (line == null) {
					return;
				}
                Match matchPort = ifconfigA.LookForPortInformation.Match(line);
                Match matchVlan = ifconfigA.LookForVLANInformation.Match(line);
                Match matchIPAddressOrNetMask = ifconfigA.LookForIPAddressAndNetMask.Match(line);

                // VLAN is tested before port, so a line matching both patterns is read as a VLAN;
                // an address line is used only when neither header pattern matches.
                if (matchVlan.Success)
                {
                    ExtratVLANInformation(matchVlan);
                }
                else if (matchPort.Success)
                {
                    ExtractInformationAboutPort(matchPort);
                }
                else if (matchIPAddressOrNetMask.Success)
                {
                    ExtractIPAddressAndNetMask(matchIPAddressOrNetMask);
                }
            }

            private void ExtractInformationAboutPort(Match match)
            {
                var portName = match.Groups["port_name"].ToString();
                var number = match.Groups["number"].ToString();
                var mtu = match.Groups["mtu"].ToString();

                // Exact, case-sensitive name match against the controller's ports; the first match
                // wins.
                currentPort = SendingController.Ports
                    .OfType<IDerivableNetworkPort>()
                    .FirstOrDefault((c) => { return c.Name == portName; });
                // Cleared so that address lines following this port line are applied to the port
                // and not to a VLAN from earlier lines.
                currentVLAN = null;

                if (currentPort != null && !string.IsNullOrEmpty(mtu))
                {
                    // A LIF7 configuration is created only when the port has none, so existing
                    // address settings are kept; Convert.ToInt32 throws if the mtu text is not
                    // numeric, e.g. "1500" gives 1500.
                    if (currentPort.Configuration == null)
                        currentPort.Configuration = new LIF7();
                    currentPort.Configuration.MTUSize = Convert.ToInt32(mtu);
                }
            }

            private void ExtratVLANInformation(Match vlanMatch)
            {
                var portName = vlanMatch.Groups["port_name"].ToString();
                var number = vlanMatch.Groups["number"].ToString();
                var mtu = vlanMatch.Groups["mtu"].ToString();

                currentPort = SendingController.Ports
                    .OfType<IDerivableNetworkPort>()
                    .FirstOrDefault((c) => { return c.Name == portName; });

                // If the VLAN number is missing, currentVLAN keeps its earlier value, and address
                // lines go to that older VLAN. An unknown base port clears currentVLAN.
                if (currentPort == null)
                    currentVLAN = null;
                if (!string.IsNullOrEmpty(number) && currentPort != null)
                {
                    // A new VLAN object is built for every numbered VLAN line, even if an earlier
                    // line had the same ID; for number "10" on a found port, the VLAN gets ID 10
                    // and that port appended to its base ports.
                    currentVLAN = new VLAN
                    {
                        ID = Convert.ToInt32(number)
                    };
                    currentVLAN.SetBasePorts(currentVLAN.BasePorts.Concat(new IDerivableNetworkPort[] { currentPort }));
                    if (currentVLAN.Configuration == null)
                        currentVLAN.Configuration = new LIF7();
                    // A missing mtu group gives MTUSize 0 rather than leaving the value unset.
                    currentVLAN.Configuration.MTUSize = !string.IsNullOrEmpty(mtu) ? Convert.ToInt32(mtu) : 0;
                }
            }

            private void ExtractIPAddressAndNetMask(Match ipaddressOrNetmaskMatch)
            {
                var ipaddress = ipaddressOrNetmaskMatch.Groups["ip_address"].ToString();
                var netmask = ipaddressOrNetmaskMatch.Groups["netmask"].ToString();

                // The VLAN is checked first. A plain port line clears currentVLAN, so address
                // lines after it go to that port.
                if (currentVLAN != null)
                {
                    // Configuration is not null here, because this class only assigns currentVLAN
                    // together with a new LIF7.
                    currentVLAN.Configuration.IPAddress = ipaddress;
                    currentVLAN.Configuration.IPNetmask = netmask;
                }
                else if(currentPort != null)
                {
                    currentPort.Configuration.IPAddress = ipaddress;
                    currentPort.Configuration.IPNetmask = netmask;
                }
            }
        }
    }
}
