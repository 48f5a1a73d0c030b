/*
 * Models a scenario-owned record that points to a Host and clears that link when it is deleted.
 */
namespace GaldaLor.Synergy.Model.Things
{
    using System;
    using PostSharp.Aspects.Advices;
    using GaldaLor.Synergy.Core.Aspects;

    /// <summary>
    /// class for SnapVault information
    /// </summary>
    [Serializable]
    public class OSSV : BelongsToScenario
    {
        public Host Host { get; set; }

        #region overrides

        public override void Delete()
        {
            // The Host link is cleared before the base deletion runs, so it is gone even if
            // base.Delete throws.
            Host = null;
            base.Delete();
        }

        #endregion overrides
    }
}
