using System;
using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.Model.Portability
{
    /// <summary>
    /// An initiator group's members (WWPNs or iSCSI node names) are kept in SpaceDelimitedMemberList.
    /// </summary>
    public static class ExtendsIGroupRow
    {
        /// <summary>
        /// Adds a member the controller reported for the group; a member already listed is not added again.
        /// </summary>
        public static void RegisterMemberForController(this PortableModel.IGroupRow igroupRow, PortableModel.ControllerRow controller, string member)
        {
            List<string> members = igroupRow.IsSpaceDelimitedMemberListNull() ? new List<string>()
                : igroupRow.SpaceDelimitedMemberList.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            if (members.Contains(member))
            {
                return;
            }
            members.Add(member);
            igroupRow.SpaceDelimitedMemberList = string.Join(" ", members.ToArray());
        }
    }
}
