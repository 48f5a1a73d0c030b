/*
 * Checks that a volume's aggregate appears in its VServer's aggregate list. The check is skipped
 * with a debug note when the VServer or aggregate is unassigned, or when the volume is the
 * VServer's root volume.
 */
using System.Linq;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class VolumeAggregateIsAssignedToMatchingVserver : ValidatesSpecificProperty<Volume, Aggregate>
    {
        public override string PropertyName
        {
           get { return "Aggregate"; }
        }

        protected override void ValidateProperty(Aggregate value)
        {
            // This check must come first, because the root-volume test below dereferences
            // CurrentPart.VServer.
            if (CurrentPart.VServer == null || value == null)
            {
                Add.Debug("skip. can't validate because vServer/aggregate is not assigned");
                return;
            }

            // The root volume is exempt, so its aggregate may sit outside the VServer's aggregate
            // list.
            if (CurrentPart == CurrentPart.VServer.RootVolume)
            {
                Add.Debug("skip. this is vserver root volume");
                return;
            }

            if (!CurrentPart.VServer.GetVServerAggregateList().Contains(value))
            {
                Add.Error("volume's aggregate is not assigned to vServer which volume belongs to");
            }
        }
    }
}
