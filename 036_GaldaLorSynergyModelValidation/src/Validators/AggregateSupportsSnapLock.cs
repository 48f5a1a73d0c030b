/*
 * Rejects any SnapLock setting other than None on an aggregate whose storage system has IsCMode
 * set. That flag is read through the aggregate's controller chain.
 */
using System.Linq.Expressions;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;


namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class AggregateSupportsSnapLock : ValidatesSpecificProperty<Aggregate, SnapLockType>
    {
        public override string PropertyName
        {
            get { return "SnapLock"; }
        }

        protected override void ValidateProperty(SnapLockType snapLock)
        {
            bool isCMode = GetValueAndAddTargets(a => a.Controller.StorageSystem.IsCMode);


            if (isCMode && snapLock != SnapLockType.None)
            {
                Add.Error("SnapLock invalid on Clustered ONTAP system.");
                // Returning here skips the debug trace, so the trace appears only when the rule
                // passes.
                return;
            }

            Add.Debug(ToString());
        }
    }
}
