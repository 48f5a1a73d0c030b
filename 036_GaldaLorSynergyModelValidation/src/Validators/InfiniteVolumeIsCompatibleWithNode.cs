/*
 * For each node of the infinite volume's VServer, the node's bound platform is read. The check
 * uses the platform's data constituent size as the sign of Infinite Volume support. A size of zero
 * or below yields an error naming the node, its platform model and its OS release. A VServer with
 * three unsupported nodes therefore gets three separate errors, and the size parameter is unused.
 */
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Core.ModelSupport;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class InfiniteVolumeIsCompatibleWithNode : ValidatesSpecificProperty<InfiniteVolume, long>
    {
        public override string PropertyName
        {
            get { return "ProvisionedSize_Bytes"; }
        }

        protected override void ValidateProperty(long size)
        {
            GetValueAndAddTargets(a => a.Constituents);

            var nodes = CurrentPart.VServer.FindAllNodes();

            foreach (var node in nodes)
            {
                var platform = GetValueAndAddTargets(node, n => n.StorageSystem.BoundPlatformIfKnown);

                // Using data constituent size to decide whether platform support Infinite Volume or not.
                if (platform.InfiniteVolumeDataConstituentSize_TB <= 0)
                {
                    // The message includes the platform model and full release name so the user
                    // can tell which hardware and software combination lacks support.
                    string message = string.Format("node {0} ({1} {2}) does not support Infinite Volume",
                            node.Name, platform.PlatformModel, platform.OperatingSystemReleaseRow.FullVersionName);
                    
                    Add.Error(message);
                }
            }
        }
    }
}
