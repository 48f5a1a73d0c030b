/*
 * Lists three initiator kinds; the Obsolete attribute flags every use.
 */
namespace GaldaLor.Synergy.Model.Things
{
    [System.Obsolete("DO NOT USE.")]
    public enum InitiatorType
    {
        HBA,
        CNA,
        NIC
    }
}
