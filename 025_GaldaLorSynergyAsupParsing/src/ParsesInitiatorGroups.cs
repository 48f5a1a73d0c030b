/*
 * Reads initiator group listings one line at a time and builds IGroup rows for the controller that
 * sent the data. A header line matched by LookForIGroupNameAndType starts a group with its name,
 * protocol and OS type, then switches to the member handler. Member lines register initiators on
 * the group held in igroupRow, OS type lines update it, and other lines are retried as a new
 * header. A group whose name this controller already has is reused instead of added again.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Asup.Parsing.Expressions;
using System.Text.RegularExpressions;
using GaldaLor.Synergy.Model.Portability;

namespace GaldaLor.Synergy.Asup.Parsing
{
    public class ParsesInitiatorGroups : ParsesAsupSections
    {
       /// <summary>
       /// Group receiving members; replaced at each header line by either a new row or the existing
       /// row of the same name.
       /// </summary>
       private PortableModel.IGroupRow igroupRow = null;

        #region Constructor
        public ParsesInitiatorGroups(AsupParser parser, string initiatorGroups) : base(parser, initiatorGroups) 
        {
            NextLineHandler = LookForGroupNameAndOSType;
        }
        #endregion Constructor

        #region Line Matching
        private void LookForGroupNameAndOSType(string line)
        {
            // End of input ends the section with nothing more to do.
            if (line == null)
                return;

            Match match = InitiatorGroups.LookForIGroupNameAndType.Match(line);

            if (match.Success)
            {
                igroupRow = PortableModel.IGroup.NewIGroupRow();
                igroupRow.ControllerId = SendingController.ControllerId;
                igroupRow.Name = match.Groups["igroup_name"].ToString();
                igroupRow.Protocol = match.Groups["igroup_type"].ToString();
                UpdateIGroupRowForOSType(match);

                // The row is added only if this controller has no group of the same name;
                // otherwise later members go to the existing row.
                AddIGroupRow();
                
                // Stays in member mode from here on; only another header line changes the current
                // group.
                NextLineHandler = LookForIGroupOSTypeAndMembers;
            }
        }

        private void LookForIGroupOSTypeAndMembers(string line)
        {
            if (line == null)
                return;

            if (igroupRow == null)
                return;

            Match member_match = InitiatorGroups.LookForIGroupMembers.Match(line),
                  ostype_match = InitiatorGroups.LookForIGroupOSType.Match(line);

            // Member lines are tried before OS type lines, so a line matching both counts as a
            // member.
            if (member_match.Success)
            {
                string member_name = member_match.Groups["igroup_member"].ToString();
                igroupRow.RegisterMemberForController(SendingController, member_name);
            }
            else if (ostype_match.Success)
            {
                UpdateIGroupRowForOSType(ostype_match);
            }
            else
            {
                // The multipathing line is skipped, and any other line is tried as a new group
                // header. If that fails, the line is ignored and later members still go to the
                // current group.
                if (!line.Contains("Host Multipathing Software:"))
                {
                    LookForGroupNameAndOSType(line);
                }
            }
        }
        #endregion Line Matching

        #region Row for OS Info
        private void UpdateIGroupRowForOSType(Match match)
        {
            if (match.Groups["os_type"] != null)
            {
                igroupRow.OSType = match.Groups["os_type"].ToString();
            }
        }
        #endregion Row for OS Info

        private void AddIGroupRow()
        {
            var existingOwnedbyClient = FindExistingIGroupOwnedByOurController(igroupRow.Name);

            if (existingOwnedbyClient == null)
            {
                PortableModel.IGroup.AddIGroupRow(igroupRow);
            }
            else
            {
                // The newly built row is left unused and the existing row takes its place.
                igroupRow = existingOwnedbyClient;
            }
        }
        #region Row for Member
        private PortableModel.IGroupRow FindExistingIGroupOwnedByOurController(string igroupName)
        {
            // Only rows whose ControllerId is the sending controller's are searched, and the name
            // comparison is case-sensitive.
            var retVal = PortableModel.IGroup.Cast<PortableModel.IGroupRow>().Where(grp => grp.ControllerId == SendingController.ControllerId).FirstOrDefault(grp => grp.Name.Equals(igroupName));

            return retVal;
        }
        #endregion Row for Member
    }
}
