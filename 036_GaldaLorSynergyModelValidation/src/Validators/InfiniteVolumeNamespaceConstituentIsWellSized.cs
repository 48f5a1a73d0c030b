/*
 * Warns when an infinite volume's maximum namespace constituent size is over 10 TiB while its
 * snapshot reserve is under 25 percent.
 */
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using System;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class InfiniteVolumeNamespaceConstituentIsWellSized : ValidatesSpecificProperty<InfiniteVolume, Int64>
    {
        public const Int64 MaxNamespaceSizeWarningLevel = 10L;
        public const int MinSnapReservePctWarningLevel = 25;

        public override string PropertyName
        {
            get { return "MaxNamespaceConstituentSize"; }
        }

        protected override void ValidateProperty(Int64 maxsizeTiB)
        {
            var snapPct = GetValueAndAddTargets(v => v.SnapReserve_Pct);
            // Both comparisons are strict and both must hold. 12 TiB with 20% warns, while 12 TiB
            // with 25%, or 10 TiB with any reserve, does not.
            if (maxsizeTiB > MaxNamespaceSizeWarningLevel && snapPct < MinSnapReservePctWarningLevel)
            {
                var msg = "Infinite Volume configured: max-namespace-size:" + maxsizeTiB + "TiB > " + MaxNamespaceSizeWarningLevel + "TiB; snapshot reserve:" +
                                            snapPct + "% < " + MinSnapReservePctWarningLevel + "%. Extra namespace size is wasted and won’t be used.";
                Add.Warning(msg);
            }
        }
    }
}
