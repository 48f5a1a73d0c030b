/*
 * Declares the VServer connection of an infinite volume mandatory; the check itself comes from
 * ValidatesMandatoryConnection.
 */
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class InfiniteVolumeIsConnected : ValidatesMandatoryConnection<InfiniteVolume, VServer>
    {
        public override string PropertyName
        {
            get { return "VServer"; }
        }
    }
}
