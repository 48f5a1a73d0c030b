/*
 * Summarizes the hybrid aggregates on all controllers of a storage system for one pool. Refresh
 * collects and filters them, then fills Count and a proxy list from the same snapshot.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.OperatingSystems;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    [AutoNotifyPropertyChanged]
    public class PoolHybridAggregateStatusSummary : PoolStatusSummary
    {
        public int Count { get; private set; }

        public IEnumerable<HybridAggregateSummaryProxy> Summaries { get; private set; }

        public PoolHybridAggregateStatusSummary(StorageSystem system, int pool)
            : base(system, pool)
        {
            InitializeObject();
        }

        protected override void Refresh()
        {
            // With pool 0 every hybrid aggregate counts. Any other pool also needs sync mirroring,
            // so an unmirrored hybrid aggregate is dropped for pool 1.
            List<Aggregate> aggrs =
                Fetch(s => s.Controllers).SelectMany(controller => Fetch(controller, c => c.Aggregates))
                    .Where(aggr => Fetch(aggr, a => a.IsHybrid) && (Pool == 0 || Fetch(aggr, a => a.IsSyncMirrored)))
                    .ToList();
            Count = aggrs.Count;
            // Materialized so Summaries always matches Count and does not re-run the query.
            Summaries = aggrs.Select(a => { return new HybridAggregateSummaryProxy(a); }).ToList();
        }
    }
}
