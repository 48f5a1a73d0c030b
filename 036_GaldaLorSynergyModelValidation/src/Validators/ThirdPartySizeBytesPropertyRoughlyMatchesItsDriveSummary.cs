/*
 * Checks that a third-party drive's Size_Bytes lies within 2% of the right-sized capacity in its
 * capacity summary. FetchBeforeValidation stores the summary in a field that ValidateProperty then
 * reads, so the fetch must run first. A missing summary, or a size below 1, is reported as fatal
 * before any comparison.
 */
using System.Linq.Expressions;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// Validates that the capacity_summary and Size_Bytes properties of a <see cref="ThirdPartyDrive"/>
    ///   refer broadly to the same capacity.
    /// </summary>
    public class ThirdPartySizeBytesPropertyRoughlyMatchesItsDriveSummary : ValidatesSpecificProperty<ThirdPartyDrive, long>
    {
        private DriveSummary driveSummary;

        public override string PropertyName
        {
            get { return "Size_Bytes"; }
        }

        protected override void FetchBeforeValidation()
        {
            driveSummary = FetchOrDebug((ThirdPartyDrive d) => d.CapacitySummary);
        }

        protected override void ValidateProperty(long value)
        {
            if (driveSummary == null)
            {
                Add.Fatal("DriveSummary property not filled in for third party drive");
                return;
            }
            // A size below 1 covers both zero and negative values.
            if (value < 1)
            {
                Add.Fatal("Size_Bytes property not set for third party drive");
                return;
            }
            // Example: a right-sized capacity of 1,000,000 KiB gives 1,024,000,000 bytes expected,
            // a lower limit of 1,003,520,000 and an upper limit of 1,044,480,000; a value equal to
            // either limit passes.
            decimal expected = ((KiB)driveSummary.RightSizedCapacity).Value * 1024;
            long lowerlimit = (long)(expected * .98m);
            long upperlimit = (long)(expected * 1.02m);
            if (value > upperlimit)
            {
                Add.Fatal("DriveSummary right-sized capacity out of range; less than 98% of Size_Bytes");
                return;
            }
            if (value < lowerlimit)
            {
                Add.Fatal("DriveSummary right-sized capacity out of range; more than 102% of Size_Bytes");
                return;
            }
            Add.Debug(this.ToString());
        }
    }
}
