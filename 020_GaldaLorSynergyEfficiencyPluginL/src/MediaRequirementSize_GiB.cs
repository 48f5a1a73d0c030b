/*
 * The parts of one media requirement in GiB: data, snapshot and clone costs, the (negative)
 * savings and the free space; Total_GiB is their sum.
 */
namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    public class MediaRequirementSize_GiB
    {
        public decimal DataSize_GiB { get; set; }
        public decimal SnapshotCost_GiB { get; set; }
        public decimal CloneCost_GiB { get; set; }
        public decimal BenefitFromDeDup_GiB { get; set; }
        public decimal BenefitFromCompression_GiB { get; set; }
        public decimal BenefitFromDedupAndCompression_GiB { get; set; }
        public decimal FreeSpace_GiB { get; set; }

        public decimal Total_GiB
        {
            get
            {
                return DataSize_GiB + SnapshotCost_GiB + CloneCost_GiB + BenefitFromDeDup_GiB
                    + BenefitFromCompression_GiB + BenefitFromDedupAndCompression_GiB + FreeSpace_GiB;
            }
        }

        public static explicit operator decimal(MediaRequirementSize_GiB size)
        {
            return size.Total_GiB;
        }

        /// <summary>Each part divided by the given count, for a requirement sliced across systems.</summary>
        public static MediaRequirementSize_GiB operator /(MediaRequirementSize_GiB size, int divisor)
        {
            return new MediaRequirementSize_GiB
            {
                DataSize_GiB = size.DataSize_GiB / divisor,
                SnapshotCost_GiB = size.SnapshotCost_GiB / divisor,
                CloneCost_GiB = size.CloneCost_GiB / divisor,
                BenefitFromDeDup_GiB = size.BenefitFromDeDup_GiB / divisor,
                BenefitFromCompression_GiB = size.BenefitFromCompression_GiB / divisor,
                BenefitFromDedupAndCompression_GiB = size.BenefitFromDedupAndCompression_GiB / divisor,
                FreeSpace_GiB = size.FreeSpace_GiB / divisor,
            };
        }

        public override string ToString()
        {
            return string.Format("{0:#,##0.0}", Total_GiB);
        }
    }
}
