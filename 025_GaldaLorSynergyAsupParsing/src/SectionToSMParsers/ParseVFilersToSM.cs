/*
 * Reads per-vfiler blocks line by line by swapping NextLineHandler through a fixed cycle: name and
 * status, IP space, addresses and volumes, allowed protocols, disallowed protocols, then back to
 * name. currentVirtualFiler holds the vfiler being filled, and every handler after the first
 * writes to it, so the name handler must have run first. Each handler moves to the next state only
 * when it sees its trigger line, and blank lines are ignored in every state.
 */
using System;
using System.Text.RegularExpressions;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Asup.Parsing.Expressions;
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    public class ParseVFilersToSM : ParseAsupSectionsToSM
    {
        /// <summary>
        /// VirtualFiler whose block is being read; set by the name handler and used by all later
        /// states.
        /// </summary>
        VirtualFiler currentVirtualFiler = null;

        public ParseVFilersToSM(AsupToSMParser parser, string sysConfigA)
            : base(parser, sysConfigA)
        {
            NextLineHandler = LookForVFilerNameAndStatus;
        }

        private void LookForVFilerNameAndStatus(string line)
        {
            if (string.IsNullOrEmpty(line))
            {
                return;
            }

            Match matchName = VFilers.LookForNameAndStatus.Match(line);

            if (matchName.Success)
            {
                string name = matchName.Groups["name"].ToString().Trim();
                // The name "vfiler0" is skipped and the handler stays in the name state, so lines
                // after it are only tested as name lines.
                if (!string.IsNullOrEmpty(name) && !name.Equals("vfiler0"))
                {
                    // A vfiler already on the controller with this name is reused, so repeated
                    // blocks update one object.
                    currentVirtualFiler = CheckIfVirtualFilerAlreadyExist(name);

                    if (currentVirtualFiler == null)
                    {
                        currentVirtualFiler = new VirtualFiler()
                        {
                            Model = Parser.ScenarioModel,
                            Name = name,
                            Controller = SendingController
                        };
                    }
                    NextLineHandler = LookForIPSpace;
                }
            }
        }

        private void LookForIPSpace(string line)
        {
            if (string.IsNullOrEmpty(line))
            {
                return;
            }

            Match matchIPSpace = VFilers.LookForIPSpace.Match(line);
            if (matchIPSpace.Success)
            {
                string name = matchIPSpace.Groups["name"].ToString();
                if (!string.IsNullOrEmpty(name))
                {
                    // An unknown IP space is created unless its name is "default-ipspace", in
                    // which case IPSpace is set to null.
                    IPSpace ipSpace = SendingController.IPSpaces.Where((s) => s.Name.Equals(name)).FirstOrDefault();

                    if (ipSpace == null && name.Equals("default-ipspace") == false)
                    {
                        ipSpace = new IPSpace()
                        {
                            Model = SendingController.Model,
                            Name = name,
                            Controller = SendingController
                        };
                    }
                    currentVirtualFiler.IPSpace = ipSpace;
                }
                // The state advances on any matched IP space line, even one with an empty name.
                NextLineHandler = LookForIPAddressAndVolumes;
            }
        }

        private void LookForIPAddressAndVolumes(string line)
        {
            if (string.IsNullOrEmpty(line))
            {
                return;
            }

            // The label switches state, but this same line is still tested against the address and
            // volume patterns below.
            if (line.Trim().StartsWith("Protocols allowed:"))
            {
                NextLineHandler = LookForAllowedProtocols;
            }

            Match matchIPAddress = VFilers.LookForIPAddress.Match(line);
            Match matchVolume = VFilers.LookForVolumeAndQTree.Match(line);

            if (matchIPAddress.Success)
            {
                // Only the first address in the block is kept; later address lines are ignored.
                if (string.IsNullOrEmpty(currentVirtualFiler.IPAddress))
                {
                    currentVirtualFiler.IPAddress = matchIPAddress.Groups["ipaddress"].ToString();
                }
            }
            else if (matchVolume.Success)
            {
                AssignVirtualFilerToVolume(matchVolume);
            }
        }

        private void AssignVirtualFilerToVolume(Match matchVolume)
        {
            var volumeName = matchVolume.Groups["volume"].ToString();
            var qtreeName = matchVolume.Groups["qtree"].ToString();

            // A qtree is tagged only when its volume is found and already holds a qtree of that
            // name.
            if (!string.IsNullOrEmpty(volumeName))
            {
                var volume = ParserHelper.FindVolumeByName(volumeName);
                if (volume != null)
                {
                    volume.VirtualFiler = currentVirtualFiler;

                    if (!string.IsNullOrEmpty(qtreeName))
                    {
                        var qtree = volume.Qtrees.Where((q) => q.Name.Equals(qtreeName)).FirstOrDefault();
                        if (qtree != null)
                        {
                            qtree.VirtualFiler = currentVirtualFiler;
                        }
                    }
                }
            }
        }

        private void LookForAllowedProtocols(string line)
        {
            if (string.IsNullOrEmpty(line))
            {
                return;
            }

            // Stop gathering allowed protocol when we found the label for disallowed protocol
            if (line.Trim().StartsWith("Protocols disallowed:"))
            {
                NextLineHandler = LookForDisallowedProtocols;
            }

            // As with the allowed-protocols label, the label line itself is also run through the
            // protocol pattern.
            Match matchProtocol = VFilers.LookForAllowedProtocols.Match(line);
            if (matchProtocol.Success)
            {
                string name = matchProtocol.Groups["name"].ToString();
                if (!string.IsNullOrEmpty(name))
                {
                    SetAllowedProtocol(name);
                }
            }
        }

        private void SetAllowedProtocol(string name)
        {
            // Names are case-sensitive and unknown ones are ignored; flags are only set to true
            // here.
            switch (name)
            {
                case "cifs":
                    {
                        currentVirtualFiler.AllowCifsProtocol = true;
                        break;
                    }
                case "ftp":
                    {
                        currentVirtualFiler.AllowFtpProtocol = true;
                        break;
                    }
                case "http":
                    {
                        currentVirtualFiler.AllowHttpProtocol = true;
                        break;
                    }
                case "iscsi":
                    {
                        currentVirtualFiler.AllowIscsiProtocol = true;
                        break;
                    }
                case "nfs":
                    {
                        currentVirtualFiler.AllowNfsProtocol = true;
                        break;
                    }
                case "rsh":
                    {
                        currentVirtualFiler.AllowRshProtocol = true;
                        break;
                    }
            }
        }

        private void LookForDisallowedProtocols(string line)
        {
            if (string.IsNullOrEmpty(line))
            {
                return;
            }

            Match matchProtocol = VFilers.LookForDisallowedProtocols.Match(line);

            // The first line that is not a disallowed-protocol entry ends the block and is handed
            // straight to the name handler, so a vfiler header right after the list is not lost.
            if (matchProtocol.Success == false)
            {
                NextLineHandler = LookForVFilerNameAndStatus;
                LookForVFilerNameAndStatus(line);
            }
        }

        private VirtualFiler CheckIfVirtualFilerAlreadyExist(string name)
        {
            // Exact, case-sensitive name match among the controller's vfilers.
            return SendingController.VirtualFilers.Where(v => v.Name.Equals(name)).FirstOrDefault();
        }
    }
}
