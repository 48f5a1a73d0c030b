/*
 * Builds, for one pool of a storage system, a sorted list of drive summary proxies, one for each
 * distinct drive size-and-speed spec that the pool uses or is meant to use. Specs come from two
 * sources: the capacity summaries of drives assigned to the pool, and the intended drive capacity
 * of controller aggregates. The two sources are merged, de-duplicated, ordered by size and wrapped
 * in proxies. Refresh clears and refills the private observable collection, and callers see it
 * only through the read-only wrapper.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.OperatingSystems;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    [AutoNotifyPropertyChanged]
    public class PoolSupplyAndDemandSummary : PoolStatusSummary
    {
        private readonly ObservableCollection<DriveSummaryProxy> summaries = new ObservableCollection<DriveSummaryProxy>();
        /// <summary>
        /// Read-only view over summaries that callers bind to; it cannot be changed from outside.
        /// </summary>
        private readonly ReadOnlyObservableCollection<DriveSummaryProxy> readOnlySummaries;

        public ReadOnlyObservableCollection<DriveSummaryProxy> Summaries
        {
            get { return readOnlySummaries; }
        }

        public PoolSupplyAndDemandSummary(StorageSystem system, int pool)
            : base(system, pool)
        {
            // A ReadOnlyObservableCollection tracks its source, so when Refresh clears and refills
            // summaries the change shows through this wrapper without replacing it.
            readOnlySummaries = new ReadOnlyObservableCollection<DriveSummaryProxy>(summaries);
            InitializeObject();
        }

        protected override void Refresh()
        {
            // Rebuilds the list from scratch on every refresh instead of diffing it, so the
            // collection raises a reset followed by one add per spec.
            summaries.Clear();
            foreach (var proxy in GetSummaryProxiesOrderedBySize())
            {
                summaries.Add(proxy);
            }
        }

        private IEnumerable<DriveSummaryProxy> GetSummaryProxiesOrderedBySize()
        {
            var byDriveSizeAndSpeed = GetAllDistinctSpecsOrderedBySize();
            return byDriveSizeAndSpeed.Select(spec => new DriveSummaryProxy(System, Pool, spec));
        }

        private IOrderedEnumerable<DriveSizeAndSpeed> GetAllDistinctSpecsOrderedBySize()
        {
            // Duplicates are removed by DriveSizeAndSpeed equality. OrderBy is stable, so specs of
            // equal size keep their source order, with drive specs ahead of aggregate specs.
            return GetSpecsFromDrives().Concat(GetSpecsFromAggregates()).Distinct().OrderBy(spec => spec.Size);
        }

        private IEnumerable<DriveSizeAndSpeed> GetSpecsFromDrives()
        {
            // Only drives whose pool matches this summary's pool contribute their capacity
            // summary.
            var fromCapacity = Fetch(s => s.AllDrives).Where(drive => Fetch(drive, d => d.Pool) == Pool).Select(drive => Fetch(drive, d => d.CapacitySummary));
            return fromCapacity.Select(DriveSizeAndSpeed.From);
        }

        private IEnumerable<DriveSizeAndSpeed> GetSpecsFromAggregates()
        {
            var fromIntentInfo = Fetch(system => system.Controllers)
                .SelectMany(controller => Fetch(controller, c => c.Aggregates))
                .Where(aggr => Pool == 0 || Fetch(aggr, a => a.IsSyncMirrored))
                .Select(aggr => Fetch(aggr, a => a.IntendedDriveCapacityInfo))
                .Where(intent => intent != null);
            return fromIntentInfo.Select(DriveSizeAndSpeed.From);
        }
    }
}
