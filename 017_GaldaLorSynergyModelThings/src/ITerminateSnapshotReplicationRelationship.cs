/*
 * A path-bearing item tied to a read-only Controller, Volume and Qtree.
 */
namespace GaldaLor.Synergy.Model.Things
{
    public interface ITerminateSnapshotReplicationRelationship : IHavePath
    {
        Controller Controller { get; }
        Volume Volume { get; }
        Qtree Qtree { get; }
    }
}
