/*
 * Extension that renders an igroup as one summary line: name [OSType, Protocol, ALUA] (member
 * count). When ALUA is not supported, the third slot is left empty, giving "[os, protocol, ]".
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    public static class DescribesIGroupMembers
    {
        public static string GetDescription(this IGroup igroup)
        {
            return string.Format("{0} [{1}, {2}, {3}] ({4})", igroup.Name, igroup.OSType, igroup.Protocol,
                                 igroup.SupportALUA ? "ALUA" : string.Empty, igroup.Members.Count);
        }
    }
}
