/*
 * Lists the three portset kinds, FCP, iSCSI and Mixed.
 */
namespace GaldaLor.Synergy.Model.Things
{
    public enum PortsetType
    {
        FCP,
        iSCSI,
        Mixed
    }
}
