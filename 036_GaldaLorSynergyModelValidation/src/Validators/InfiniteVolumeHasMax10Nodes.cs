/*
 * Reports an error when the nodes found for an infinite volume's VServer number more than ten. The
 * VServer's mapped aggregates and cluster storage systems are fetched first.
 */
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class InfiniteVolumeHasMax10Nodes : ValidatesSpecificProperty<InfiniteVolume, VServer>
    {
        public override string PropertyName
        {
            get { return "VServer"; }
        }

        protected override void ValidateProperty(VServer value)
        {
            GetValueAndAddTargets(value, v => v.MappedAggregates);
            GetValueAndAddTargets(value, v => v.Cluster.StorageSystems);

            int vServerNodeCount = GetVServerNodesCount(value);
            // Exactly 10 nodes passes; 11 fails, with the count included in the message.
            if (vServerNodeCount > 10)
            {
                Add.Error(string.Format("An Infinite volume {0} nodes count ({1}) exceeds limit of 10 nodes.",
                                        CurrentPart.Name, vServerNodeCount.ToString()));
            }
        }

        /// <summary>
        /// Public, so it returns the count of whatever FindAllNodes yields for the given VServer.
        /// </summary>
        public int GetVServerNodesCount(VServer vserver)
        {
            return vserver.FindAllNodes().Count();
        }
    }
}
