/*
 * Names port roles, with display text from Description attributes; apart from Unknown at zero,
 * each value is a distinct power of two, so roles can be OR-ed together.
 */
using System.ComponentModel;

namespace GaldaLor.Synergy.Model.Things
{
    public enum PortRole
    {
        [Description ("Unknown")]
        Unknown = 0,
        [Description ("Node Management")]
        NodeManagement = 1,
        [Description ("Cluster")]
        Cluster = 2,
        [Description ("Data")]
        Data = 4,
        [Description("InterCluster")]
        InterCluster = 8,
        [Description("Cluster Management")]
        ClusterManagement = 16
    }
}
