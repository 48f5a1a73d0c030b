/*
 * Lists the two LIF mapping kinds: by home port or by vserver.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public enum LIFMappingType
    {
        homeport,
        vserver
    }
}
