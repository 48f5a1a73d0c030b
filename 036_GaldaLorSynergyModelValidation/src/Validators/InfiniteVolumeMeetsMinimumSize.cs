/*
 * Checks that an infinite volume's provisioned size reaches a minimum that grows with the number
 * of nodes holding its data constituents. The nodes are found by scanning the vserver's volumes
 * for data constituents that point back to this infinite volume and have an aggregate, then taking
 * their distinct controllers.
 */
using GaldaLor.Synergy.CommonMath.Units;
using System;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class InfiniteVolumeMeetsMinimumSize : ValidatesSpecificProperty<InfiniteVolume,Int64>
    {
        public override string PropertyName
        {
            get
            {
                return "ProvisionedSize_Bytes";
            }
        }

        protected override void ValidateProperty(Int64 size)
        {
            var uniqueNodesInVserver = CurrentPart.VServer.Volumes.Where(
                v => v.InfiniVol == CurrentPart &&
                v.ConstituentRole.Equals(ConstituentRoleType.Data) && v.Aggregate != null).Select(
                v => v.Aggregate.Controller).Distinct();
            
            var nodes = uniqueNodesInVserver.Count();

            // The minimum is 1.3333 TiB per node, in bytes. Three nodes, for example, need about 4
            // TiB.
            var recommendedSizeTiB = new TiB(1.3333333333333333333333333333m).ToByte() * nodes;

            // With zero nodes there is nothing to size against, so only a debug message is added.
            if(nodes > 0)
            {
                if (recommendedSizeTiB > size)
                {
                    var msg = String.Format("Infinite Volume (configured: {0:F2}TiB) < (min: {1:F2}TiB for {2} nodes)", ((TiB)KiB.ByteValueToKiB(size)).Value, ((TiB)KiB.ByteValueToKiB((Int64)recommendedSizeTiB)).Value, nodes);
                    this.Add.Error(msg);
                }
            }
            else
            {
                this.Add.Debug("infinite volume has no constituents, can't check infinite volume meets minimum size");
            }
        }
    }
}
