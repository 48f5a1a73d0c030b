/*
 * Checks that an aggregate's required space fits within its usable size. The aggregate summary is
 * probed first, and a failure to build it is reported as an error before any volume work. An
 * aggregate with no volumes is skipped. Otherwise each volume's provisioned size is registered as
 * a target, the required bytes are taken from the aggregate's guaranteed space, and the private
 * overload converts them to TiB. It compares that figure with the usable size, reduced by 9% for
 * data-constituent-provisioned aggregates.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath.Units;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    [Validator(
        "FF22FBD3-D431-4A58-B990-C63ABA3C0BA4",
        Intent =
            "The sum of the sizes of volumes should be less than or equal to the usable size of the aggregate.")]
    public class AggregateIsLargeEnoughToContainVolumes : AggregateSizeValidator
    {
        protected override void Validate(Aggregate aggr)
        {
            // The result is discarded. This call only surfaces an ArgumentException early, so a
            // bad summary stops the check before volumes are read.
            try { GetAggregateSummary(); } 
            catch (ArgumentException ex)
            {
                string msg = string.Format("can't check aggregate size for containing volumes: {0}",
                                           ex.Message);
                Add.Error(msg);
                return;
            }

            var volumeSet = GetValueAndAddTargets(a => a.Volumes);
            // An empty volume set produces only a debug note, with no size comparison.
            if (volumeSet.Count == 0)
            {
                Add.Debug("aggregate contains no volumes");
                return;
            }

            var volumes = volumeSet.ToList();
            // The returned sizes are discarded. These calls register each volume's
            // ProvisionedSize_Bytes as a target.
            volumes.ForEach(v => GetVolumeProvisionedSizeAndAddTarget(v));

            // The required figure comes from the aggregate's GuaranteedSpace_Byte, not from
            // summing the provisioned sizes read above.
            var inodeRequiredBytes = aggr.GuaranteedSpace_Byte();

            Validate(aggr, inodeRequiredBytes);
        }

        private long GetVolumeProvisionedSizeAndAddTarget(Volume volume)
        {
            return GetValueAndAddTargets(volume, v => v.ProvisionedSize_Bytes);
        }

        private void Validate(Aggregate aggr, long bytesRequired)
        {
            CommonMath.AggregateDriveCountAndCapacitySummary aggregateSummary;
       // Get the AggregateSummary /////////////////
            try {
                 // The summary is fetched a second time here, with the same error handling as the
                 // caller.
                 aggregateSummary = GetAggregateSummary();
            } 
            catch (ArgumentException ex)
            {
                string msg = string.Format("can't check aggregate size for containing volumes: {0}",
                                           ex.Message);
                Add.Error(msg);
                return;     //@early-return
            }

           // A null summary is only a warning, because the size cannot be judged.
           if (aggregateSummary != null)
           {
              // Bytes are converted to KiB and then cast to TiB, and the error message reports
              // both figures in TiB.
              decimal needed     = ((TiB)KiB.ByteValueToKiB(bytesRequired)).Value;
              decimal effective  = aggregateSummary.UsableSize.Value;
              // For example, 10 TiB usable on a data-constituent-provisioned aggregate allows 9.10
              // TiB, so needing 9.50 TiB fails. The same need against a plain 10 TiB aggregate
              // passes.
              decimal deRate     = (aggr.IsDataConstituentProvisioned())
                                ? effective * 0.91m
                                : effective;
              // Strictly greater than, so a need exactly equal to the allowed size passes.
              if (needed > deRate)
              {
                  string msg = string.Format("aggregate yield insufficient for provisioned size of volumes: need {0:F2}TiB, got {1:F2}TiB {2}",
                                             needed,
                                             deRate, 
                                             (aggr.IsDataConstituentProvisioned() ? "(9% is reserverd for Infinite Volume WAFL metadata overhead)" 
                                                                                  : string.Empty));
                  Add.Error(msg);
              }
           }
           else
           {
                 Add.Warning("can't check aggregate size for containing volumes: no AggregateSummary");
           }

        }


    }
}
