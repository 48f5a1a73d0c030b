/*
 * The mailbox databases of an Exchange use case for a year: users times quota, grown by the crude
 * yearly growth. Mail carries no declared dedup, compression or turnover figures.
 */
using System;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    [Serializable]
    public class ExchangeDataAtomicWorkload : AbstractAtomicWorkload, IGenericAtomicWorkload
    {
        public ExchangeDataAtomicWorkload(ExchangeUseCase useCase, int yearsSincePurchase)
            : base(useCase, yearsSincePurchase)
        {
            Exchange = useCase;
        }

        protected ExchangeUseCase Exchange { get; private set; }

        public override string DefaultName { get { return "Exchange data"; } }

        public override decimal DataSize_GiB
        {
            get
            {
                decimal mailboxes_GiB = Exchange.UserCount * (decimal)Exchange.MailQuota_MiB / 1024m;
                return mailboxes_GiB * GenericAtomicWorkload.GrowthFactor(Exchange.CrudeGrowthPerYear_Percent, YearsSincePurchase);
            }
        }

        public decimal InternalDuplication_Percent { get { return 0m; } }
        public decimal Compression_Percent { get { return 0m; } }
        public decimal DeduplicationPlusCompression_Percent { get { return 0m; } }
        public decimal BlockTurnOverPerActiveDay_Percent { get { return 0m; } }
        public decimal BlockTurnOverDailyOverlap_Percent { get { return 0m; } }
        public int ActiveDaysPerWeek { get { return 7; } }
    }
}
