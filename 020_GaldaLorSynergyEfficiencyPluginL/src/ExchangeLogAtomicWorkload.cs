/*
 * The transaction logs of an Exchange use case for a year, kept beside the databases: one fifth of
 * the mailbox data.
 */
using System;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    [Serializable]
    public class ExchangeLogAtomicWorkload : ExchangeDataAtomicWorkload
    {
        public ExchangeLogAtomicWorkload(ExchangeUseCase useCase, int yearsSincePurchase)
            : base(useCase, yearsSincePurchase)
        {
        }

        public override string DefaultName { get { return "Exchange logs"; } }

        public override decimal DataSize_GiB
        {
            get { return base.DataSize_GiB * 0.2m; }
        }
    }
}
