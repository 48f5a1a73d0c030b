/*
 * Enforces the mandatory VServer connection only where IsCMode holds. Skip returns true, skipping
 * the check, unless the volume's aggregate, controller and storage system all exist and that
 * system reports IsCMode.
 */
using System.Linq.Expressions;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class VolumeIsConnectedToVServer : ValidatesMandatoryConnection<Volume, VServer>
    {
        public override string PropertyName
        {
            get { return "VServer"; }
        }

        protected override bool Skip()
        {
            Aggregate aggregate = CurrentPart.Aggregate;

            // A volume with no aggregate, controller or storage system yet is skipped.
            if (aggregate != null && aggregate.Controller != null && aggregate.Controller.StorageSystem != null)
            {
                var system = aggregate.Controller.StorageSystem;

                var isCMode = GetValueAndAddTargets(system, ss => ss.IsCMode);

                return !isCMode;
            }

            return true;
        }
    }
}
