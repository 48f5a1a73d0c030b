/*
 * Builds interface groups when the storage system is in C mode, and VIFs otherwise, from status
 * lines. A line matched by LookForVIFOrInterfaceGroup creates a new group and makes it current.
 * Later lines matched by LookForPorts add the named controller port to that current group. Each
 * new header replaces the current group, so ports attach to the nearest header above them.
 */
using System;
using System.Text.RegularExpressions;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Asup.Parsing.Expressions;
using System.Linq;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    public class ParseIfgrpStatusToSM : ParseAsupSectionsToSM
    {
        /// <summary>
        /// Current VIF outside C mode; replaced on each header line.
        /// </summary>
        private VIF currentVIF;
		/// <summary>
		/// Current interface group in C mode; replaced on each header line.
		/// </summary>
		private InterfaceGroup currentInterfaceGroup;

		public ParseIfgrpStatusToSM(AsupToSMParser parser, string content)
            : base(parser, content)
        {
            NextLineHandler = LookForVIFOrInterfaceGroup;
        }

        private void LookForVIFOrInterfaceGroup(string line)
        {
            if (line == null)
            {
                return;
            }
            Match matchVIFOrInterfaceGroup = IfgrpStatus.LookForVIFOrInterfaceGroup.Match(line);
            Match matchPorts = IfgrpStatus.LookForPorts.Match(line);

            // The header pattern is tested first, so a line matching both patterns is treated as a
            // new group, not a port.
            if (matchVIFOrInterfaceGroup.Success)
            {
                var name = matchVIFOrInterfaceGroup.Groups["name"].ToString();
                var mode = matchVIFOrInterfaceGroup.Groups["mode"].ToString();
                CreateVIForInterfaceGroup(name, mode);
            } else if(matchPorts.Success)
            {
                var portName = matchPorts.Groups["port"].ToString();
                AddGroupToVIForInterfaceGroup(portName);
            }
        }

        private void AddGroupToVIForInterfaceGroup(string portName)
        {
            var port = SendingController.Ports
                .OfType<IDerivableNetworkPort>()
                .FirstOrDefault((c) => { return c.Name == portName; });

            // Port names not found among the controller's IDerivableNetworkPort entries are
            // dropped.
            if (port == null)
            {
                return;
            }

            // Port lines that come before any header find both fields null and are dropped.
            if (SendingController.StorageSystem.IsCMode && currentInterfaceGroup != null)
            {
                currentInterfaceGroup.Add(port);
            } else if (currentVIF != null)
            {
                currentVIF.Add(port);
            }
        }

        private void CreateVIForInterfaceGroup(string name, string mode)
        {
            if (SendingController.StorageSystem.IsCMode)
            {
                CreateInterfaceGroup(name, mode);
            } else
            {
                CreateVIF(name, mode);
            }
        }

        private void CreateVIF(string name, string mode)
        {
            currentVIF = new VIF()
            {
                Name = name,
                Model = Parser.ScenarioModel
            };

            // The mode is upper-cased, so "lacp" and "LACP" both give LACP; a mode outside the
            // three cases leaves Mode at its default.
            switch (mode.ToUpper())
            {
                case "SINGLE_MODE":
                    {
                        currentVIF.Mode = VIF.VIFMode.SingleMode;
                        break;
                    }

                case "MULTI_MODE":
                    {
                        currentVIF.Mode = VIF.VIFMode.MultiMode;
                        break;
                    }

                case "LACP":
                    {
                        currentVIF.Mode = VIF.VIFMode.LACP;
                        break;
                    }
            }
        }

        private void CreateInterfaceGroup(string name, string mode)
        {
            currentInterfaceGroup = new InterfaceGroup()
            {
                Name = name,
                Model = Parser.ScenarioModel
            };

            // Same mode mapping as CreateVIF, upper-cased first; an unlisted mode leaves Mode at
            // its default.
            switch (mode.ToUpper())
            {
                case "SINGLE_MODE":
                    {
                        currentInterfaceGroup.Mode = InterfaceGroup.InterfaceGroupMode.SingleMode;
                        break;
                    }

                case "MULTI_MODE":
                    {
                        currentInterfaceGroup.Mode = InterfaceGroup.InterfaceGroupMode.MultiMode;
                        break;
                    }

                case "LACP":
                    {
                        currentInterfaceGroup.Mode = InterfaceGroup.InterfaceGroupMode.LACP;
                        break;
                    }
            }
        }
    }
}
