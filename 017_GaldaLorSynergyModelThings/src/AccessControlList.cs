// ReSharper disable once CheckNamespace
using System;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport; 
using GaldaLor.Synergy.Core.ModelSupport.Serialization; 

namespace GaldaLor.Synergy.Model.Things
{
    [Serializable]
    public class AccessControlList : BelongsToScenario, 
        IWantToRegisterIndexes
    {
        public AccessControlList()
        {
        }

        /// <summary>
        /// AclEntries returns null until DeclareIndexes has assigned the Lazy field. After that it
        /// yields the index of ACLEntry objects whose AccessControlList is this list.
        /// </summary>
        public INotifiableCollection<ACLEntry> AclEntries
        {
            get
            {
                if ( aclEntries == null )
                {
                    return null;
                }

                return aclEntries.Value;
            }
        }

        /// <summary>
        /// Index handles are not serialized, so after deserialization both fields stay null until
        /// DeclareIndexes runs again.
        /// </summary>
        [NonSerialized]

        private Lazy<INotifiableCollection<ACLEntry>> aclEntries;

        public INotifiableCollection<CIFSShare> CIFSShares
        {
            get
            {
                if ( cifsShares == null )
                {
                    return null;
                }

                return cifsShares.Value;
            }
        }

        [NonSerialized]

        private Lazy<INotifiableCollection<CIFSShare>> cifsShares;

        /// <summary>
        /// Each declared index selects the objects whose AccessControlList property equals this
        /// list. The registry returns them wrapped in Lazy, so they are built on first access.
        /// </summary>
        void IWantToRegisterIndexes.DeclareIndexes(
            IHandleIndexRegistrations registry )
        {
            aclEntries = registry.DeclareIndex<ACLEntry>( this, acl => acl.AccessControlList == this );
            cifsShares = registry.DeclareIndex<CIFSShare>( this, s => s.AccessControlList == this );
        }

        /// <summary>
        /// Clear relies on DeclareIndexes having run, since both collections are null before that.
        /// </summary>
        public void Clear()
        {
            AclEntries.DeleteAll();
            CIFSShares.DeleteAll();
        }

        /// <summary>
        /// Dependent ACL entries and shares are deleted first, then the list itself through
        /// base.Delete.
        /// </summary>
        public override void Delete()
        {
            Clear();
            base.Delete();
        }
    }
}
