/*
 * Immutable pair of an igroup and one member address, both set only by the constructor.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    public class IGroupMemberProxy
    {
        public IGroup IGroup { get; private set; }

        public string Address { get; private set; }

        public IGroupMemberProxy(IGroup igroup, string address)
        {
            IGroup = igroup;
            Address = address;
        }
    }
}
