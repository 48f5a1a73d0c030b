using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.OperatingSystems;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    /// <summary>
    /// SPRINT55 This gives a synopsis of the aggregates on a particular pool, or if pool is 0, all aggregates on this system.
    /// It requires ViewModel support and so it could not be defined in the core model.
    /// </summary>
    public class PoolAggregateStatusSummary : PoolStatusSummary
    {
        [AutoNotifyPropertyChanged]
        public int Count { get; private set; }

        [AutoNotifyPropertyChanged]
        public IEnumerable<AggregateSummaryProxy> Summaries { get; private set; }

        public PoolAggregateStatusSummary(StorageSystem system, int pool)
            : base(system, pool)
        {
            InitializeObject();
        }

        /// <summary>
        /// Rebuilds the count and the proxy list from every controller's aggregates each time, so
        /// both always describe the same set.
        /// </summary>
        protected override void Refresh()
        {
            List<Aggregate> list = Fetch(s => s.Controllers)
                .SelectMany(GetAggregates)
                .Where(IsAggregateIncluded)
                .ToList();
            Count = list.Count;
            // Copied to a list so the summaries stay fixed until the next refresh.
            Summaries = list.Select(a => new AggregateSummaryProxy(a)).ToList();
        }

        private IEnumerable<Aggregate> GetAggregates(Controller controller)
        {
            return Fetch(controller, c => c.Aggregates);
        }

        private bool IsAggregateIncluded(Aggregate aggr)
        {
            // Pool 0 means the whole system, so every aggregate is counted; any other pool counts
            // only sync-mirrored aggregates.
            if (Pool != 0)
            {
                return Fetch(aggr, a => a.IsSyncMirrored);
            }
            return true;
        }

        #region Aspects


        #endregion
    }
}
