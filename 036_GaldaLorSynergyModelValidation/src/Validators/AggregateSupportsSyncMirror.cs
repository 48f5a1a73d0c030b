/*
 * Rejects SyncMirror on an aggregate whose storage system has IsCMode set. With the flag off, or
 * with IsCMode false, the rule passes and writes a debug trace of itself.
 */
using System.Linq.Expressions;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class AggregateSupportsSyncMirror : ValidatesSpecificProperty<Aggregate, bool>
    {
        public override string PropertyName
        {
            get { return "IsSyncMirrored"; }
        }

        protected override void ValidateProperty(bool syncMirror)
        {
            bool isCMode = GetValueAndAddTargets(a => a.Controller.StorageSystem.IsCMode);

            if (isCMode)
            {
                if (syncMirror)
                {
                    Add.Error("SyncMirror invalid on Clustered ONTAP system.");
                    // Skipping the trace keeps debug output to passing cases only.
                    return;
                }
            }

            Add.Debug(ToString());
        }
    }
}
