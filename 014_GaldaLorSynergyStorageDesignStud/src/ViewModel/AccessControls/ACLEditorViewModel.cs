/*
 * Wraps one ACL entry for the CIFS share editor. IsChecked reads and toggles whether the share's
 * access control list holds an entry with the same name, found through
 * ExtendsCIFSShare.MatchingAclEntry. Delete removes every entry with that name from the model and
 * from the share.
 */
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using System.Collections.Generic;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    [AutoNotifyPropertyChanged]
    public partial class ACLEditorViewModel : IHaveOnPropertyChangedMethod
    {
        private readonly ACLEntry aclEntry;
        private readonly CIFSShare cifs;
        private readonly IModel Model;

        public ACLEditorViewModel(ACLEntry acl, CIFSShare cifs)
        {
            aclEntry = acl;
            this.cifs = cifs;
            // The share's model is used when set, and the entry's model is only the fallback.
            Model = cifs.Model ?? acl.Model;
        }

        public string Name
        {
            get { return aclEntry.Name; }
        }
        [AutoNotifyProperty]
        public bool IsChecked
        {
            get
            {
                return ExtendsCIFSShare.MatchingAclEntry(cifs, aclEntry.Name) != null;
            }
            set
            {
                // Checking with no match builds a new entry that copies the user group and rights.
                // With a match, the entry is detached from or reattached to the share's list.
                var matching = ExtendsCIFSShare.MatchingAclEntry(cifs, aclEntry.Name);
                if (value && null == matching)
                {
                    var objectToAdd = new ACLEntry();
                    objectToAdd.AccessControlList = cifs.AccessControlList;
                    objectToAdd.UserGroup = aclEntry.UserGroup;
                    objectToAdd.Rights = aclEntry.Rights;
                }
                else if (matching != null)
                {
                    if (!value)
                    {
                        matching.AccessControlList = null;
                    }
                    else
                    {
                        matching.AccessControlList = cifs.AccessControlList;
                    }
                }
            }
        }

        private IEnumerable<ACLEntry> FindAclEntries()
        {
            // Distinct drops repeated references, so each entry reaches DeleteAll once.
            return Model.OfType<ACLEntry>().Where(a => aclEntry.Name.Equals(a.Name)).Distinct();
        }
        public void Delete()
        {
            FindAclEntries().DeleteAll();
            // The share's own matching entry is looked up again after the bulk delete and is
            // removed if it is still found.
            var defaults = ExtendsCIFSShare.MatchingAclEntry(cifs, aclEntry.Name);
            if (null != defaults)
            {
                defaults.Delete();
            }
        }
    }
}
