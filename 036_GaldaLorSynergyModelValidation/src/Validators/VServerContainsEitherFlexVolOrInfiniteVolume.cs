/*
 * Forbids a VServer from holding both an infinite volume and standalone FlexVols. FlexVols that
 * are infinite volume constituents, and the VServer's root volume, are not counted. For example, a
 * root FlexVol plus an infinite volume with its constituents passes, but adding one ordinary
 * FlexVol gives the error.
 */
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class VServerContainsEitherFlexVolOrInfiniteVolume : ValidatesSpecificProperty<VServer, INotifiableCollection<Volume>>
    {
        public override string PropertyName
        {
            get { return "Volumes"; }
        }

        protected override void ValidateProperty(INotifiableCollection<Volume> value)
        {
            // Each volume's VServer link is fetched, since the counts below depend on which
            // volumes belong here.
            foreach (var volume in value)
            {
                GetValueAndAddTargets(volume, v => v.VServer);
            }

            var infiniteVolumesCount = CurrentPart.Volumes.Where(v => v is InfiniteVolume).Count();
            var flexVolumesCount =
                CurrentPart.Volumes.Where(
                    v =>
                    v.Type == Volume.VolumeType.FlexVol && v.IsInfiniVolConstituent == false &&
                    CurrentPart.RootVolume != v).Count();

            if (infiniteVolumesCount > 0 && flexVolumesCount > 0)
                Add.Error("Flexvol and infinite volume can't mixed in vserver.");
        }
    }
}
