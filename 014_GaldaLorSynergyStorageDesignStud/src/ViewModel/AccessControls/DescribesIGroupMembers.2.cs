/*
 * Builds a one-line text summary of an initiator group's members: IQN initiators first, then WWPN
 * initiators, each set prefixed by its count in parentheses. Members of any other type are left
 * out. A private helper strips the ", " that each loop leaves after its last entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GaldaLor.Synergy.Model.Things;
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    public static class DescribesIGroupMembers
    {
        public static string GetDescription(IGroup igroup)
        {
            StringBuilder stringBuilder = new StringBuilder();
            IEnumerable<IGMembers> igmembers = igroup.IGMembers;
            // Type filters over the same member list; the queries are lazy and are enumerated
            // again by Count and by ToList.
            IEnumerable<InitiatorWWPN> iwwpns = from mem in igmembers where mem is InitiatorWWPN select mem as InitiatorWWPN;
            IEnumerable<InitiatorIQN> iqns = from mem in igmembers where mem is InitiatorIQN select mem as InitiatorIQN;
            int iQNsCount = iqns.Count<InitiatorIQN>();
            int iwwpnsCount = iwwpns.Count<InitiatorWWPN>();
            // With no IQNs nothing is written here, so the later trim finds an empty builder and
            // removes nothing.
            if (iQNsCount > 0)
            {
                List<InitiatorIQN> iandis = iqns.ToList<InitiatorIQN>();
                // Example: IQNs "a" and "b" alone give "(2) a, b, " here and "(2) a, b" after the
                // final trim.
                stringBuilder.Append("(" + iQNsCount + ") ");
                foreach (InitiatorIQN iqn in iandis)
                {
                    stringBuilder.Append(iqn.IQN + ", ");
                }
            }
            if (iwwpnsCount > 0)
            {
                List<InitiatorWWPN> iwwpnlist = iwwpns.ToList<InitiatorWWPN>();
                AvoidTrailingSpaceAndExtraComma(stringBuilder);
                stringBuilder.Append("(" + iwwpnsCount + ") ");
                foreach (InitiatorWWPN iwwpn in iwwpnlist)
                {
                    stringBuilder.Append(iwwpn.Address + ", ");
                }
            }
            AvoidTrailingSpaceAndExtraComma(stringBuilder);
            return stringBuilder.ToString();
        }
        private static void AvoidTrailingSpaceAndExtraComma(StringBuilder stringBuilder)
        {
            // The guard keeps an empty builder from being cut to a negative length when the group
            // has no IQN or WWPN members, so the result is then an empty string.
            if (stringBuilder.Length > 1)
            {
                stringBuilder.Length -= 2;
            }
        }
    }
}
