/*
 * Extension that finds the ACL entry whose name matches exactly, case included. It returns null
 * when the share, its list or its entries are missing, or when nothing matches.
 */
using System.Linq;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    public static class ExtendsCIFSShare
    {
        public static ACLEntry MatchingAclEntry(this CIFSShare cifs, string name)
        {
            ACLEntry acl = null;
            if (cifs != null && cifs.AccessControlList != null && cifs.AccessControlList.AclEntries != null)
            {
                var entries = from a in cifs.AccessControlList.AclEntries where a.Name.Equals(name) select a;

                // Single throws if two entries have the same name.
                if (entries.Count() > 0)
                {
                    acl = entries.Single();
                }
            }

            return acl;
        }
    }
}
