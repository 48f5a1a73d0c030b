using System;
using System.Linq;
using System.Text.RegularExpressions;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Asup.Parsing.Expressions;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    /// <summary>
    /// A line-driven state machine. It first looks for an igroup header, then collects member and
    /// OS type lines until the next header appears.
    /// </summary>
    public class ParseInitiatorGroupsToSM : ParseAsupSectionsToSM
    {
        private IGroup igroup;

        public ParseInitiatorGroupsToSM(AsupToSMParser parser, string initiatorGroups)
            : base(parser, initiatorGroups)
        {
            NextLineHandler = LookForGroupNameAndOSType;
        }

        /// <summary>
        /// Information about initiator groups follows the following logical format within ASUP.
        /// "
        /// igroup (NAME) type (fcp|iscsi|mixed) uuid (UUID) portset None
        ///    Scope: (ADMIN_VSERVER_NAME)
        ///        Name (INITIATOR_NAME)
        ///        Name (INITIATOR_NAME)
        ///        LUN Map:
        ///  LUN Path:      (LUN PATH)
        ///  LUN QTree:     (LUN QTREE)
        ///  LUN Volume:    (LUN VOLUME)
        ///  LUN Node Name: (LUN NODE NAME)
        ///  LUN Size:      13.07GB
        ///  LUN ID:        (LUN ID)
        ///  Multiprotocol Type: vmware|windows|linux
        ///  OS Type: vmware
        /// NOTES
        ///       INITIATORS ARE NOT UNIQUE TO IGROUPS, THEY EXIST ACROSS ALL VSERVERS
        ///       INITIATOR GROUPS APPEAR TO BE UNIQUE TO ADMIN VSERVERS
        ///       OTHER DATA RETRIEVABLE INCLUDES VIRTUAL VISIBILITY DATA BY CONTROLLER, INITIATOR AND VSERVER
        /// "
        /// </summary>
        private void LookForGroupNameAndOSType(string line)
        {   
            //At the end of the file, or section, lines can be empty, null or just whitespace.
            if (line == null)
                return;

            //Expect the igroup name and type on the first line of each section.
            var matchNameAndType = InitiatorGroups
                                    .LookForIGroupNameAndType
                                    .Match(line);

            if (matchNameAndType.Success)
            {
                // Reusing an existing igroup with the same name on this controller keeps repeated
                // sections from creating duplicates.
                igroup = FindIGroupOwnedByOurController(matchNameAndType.Groups["igroup_name"].ToString());

                if (igroup == null)
                {
                    igroup = new IGroup();
                    igroup.Controller = SendingController;
                    igroup.Model = Parser.ScenarioModel;
                    igroup.Name = matchNameAndType.Groups["igroup_name"].ToString();
                }

                // The protocol is lower-cased, so "FCP" and "fcp" are stored the same way.
                igroup.Protocol = matchNameAndType.Groups["igroup_type"].ToString().ToLower();

                UpdateIGroupRowForOSType(matchNameAndType);

                // From here on, lines are treated as belonging to this igroup until another header
                // line matches.
                NextLineHandler = LookForIGroupOSTypeAndMembers;
            }
        }

        private void LookForIGroupOSTypeAndMembers(string line)
        {
            //Expect many lines
            //Some will be null, empty or just whitespace. If so move on, there is nothing to do.
            if (line == null)
                return;

            //Again, just in case.
            //There is a possibility that the order of the headers and body data may not match.
            if (igroup == null)
                return;

            var matchIGroupMember = InitiatorGroups
                                        .LookForIGroupMembers
                                        .Match(line);

            var matchIGroupOSType = InitiatorGroups
                                        .LookForIGroupOSType
                                        .Match(line);

            // Member lines are tested before OS type lines, so a line matching both patterns
            // counts as a member.
            if (matchIGroupMember.Success)
            {
                var name = matchIGroupMember.Groups["igroup_member"].ToString();

                //Only add unique values.
                if (!igroup.Members.Contains(name))
                    igroup.Members.Add(name);
            }
            else if (matchIGroupOSType.Success)
            {
                UpdateIGroupRowForOSType(matchIGroupOSType);
            }
            //ASUPs not containing Host Multipathing Software present a special condition
            //an IGroup not containing and OSType present a special condition
            //look for a new IGroup.
            else if (!line.Contains("Host Multipathing Software:"))
            {
                // Any other line is tried as a new igroup header. Lines containing the
                // multipathing label are ignored so they cannot start a group.
                LookForGroupNameAndOSType(line);
            }
        }

        private void UpdateIGroupRowForOSType(Match match)
        {
            // Groups[name] never returns null, so a missing os_type group sets OSType to an empty
            // string.
            if (match.Groups["os_type"] != null)
                igroup.OSType = match.Groups["os_type"].ToString();
        }

        private IGroup FindIGroupOwnedByOurController(string igroupName)
        {
            //Although igroups might not be subordinate to a volume, they are subordinate
            //to a controller.
            var result = ScenarioModel
                            .OfType<IGroup>()
                            .Where(grp => grp.Controller.ImportedSystemID == SendingController.ImportedSystemID)
                            .Where(grp => grp.Name.Equals(igroupName))
                            .FirstOrDefault();
            return result;
        }
    }
}
