/*
 * Wraps an Aggregate for the storage design configurator and exposes its derived capacity and
 * drive-count figures as bindable properties. Refresh, an override of the base proxy's hook,
 * fetches each aggregate property the summary depends on and then recomputes every derived value
 * through RefreshValues. Sizes come from the aggregate's intended drive summary. When there is no
 * capacity info, or summarizing throws ArgumentException, an all-zero summary is used instead. Two
 * value converters pull the snap-reserve and usable sizes out of such a summary for data binding
 * and return zero for any other input.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Data;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    [AutoNotifyPropertyChanged]
    public class AggregateConfigurationSummary : WiringSummaryProxy<Aggregate>, INeedIndirectValidation
    {
        /// <summary>
        /// Holds the same instance as the Aggregate property; the helpers below read the aggregate
        /// through this field.
        /// </summary>
        private readonly Aggregate aggregate;

        /// <summary>
        /// This is the intended Aggregate that was created for the configurator
        /// This Aggregate does not and will not exist in the database, as the wiring engine creates
        /// that. This exists in parallel to the wiring tracker models as the model which the system should 
        /// try to realize
        /// </summary>
        /// <value>The aggregate.</value>
        public Aggregate Aggregate { get; private set; }

        public TiB ProvisionedSpace { get; private set; }

        public TiB GuaranteedSpace { get; private set; }

        public int VolumeCount { get; private set; }

        /// <summary>
        /// Gets the aggregate cache drive count.
        /// </summary>
        /// <value>The aggregate cache drive count.</value>
        public int IntendedCacheDriveCount { get; private set; }

        public int TotalDriveCount { get; private set; }

        /// <summary>
        /// This should supersede the wiring tracker owner in ProvisionedAggregate and RaidGroupCollection
        /// </summary>
        /// <value>The intended aggregate summary.</value>
        public AggregateDriveCountAndCapacitySummary IntendedAggregateSummary { get; private set; }

        public decimal IntendedAggregateSummarySize { get; set; }

        public decimal IntendedFlashPoolCacheSize { get; set; }

        public AggregateConfigurationSummary(Aggregate aggr)
            : base(aggr)
        {
            this.aggregate = aggr;
            this.Aggregate = aggr;
            InitializeObject();
        }

        protected override void Refresh()
        {
            // Only the Volumes fetch keeps its result, reduced to a count. The other fetches
            // discard their values and all run before RefreshValues recomputes the derived
            // figures.
            this.VolumeCount = this.Fetch(a => a.Volumes).Count;
            Fetch(a => a.RaidSize);
            Fetch(a => a.RAIDType);
            Fetch(a => a.IntendedDriveCount);
            Fetch(a => a.IntendedDriveCapacityInfo);
            Fetch(a => a.IntendedCacheDriveCount);
            Fetch(a => a.IntendedCacheDriveCapacityInfo);
            Fetch(a => a.IsSyncMirrored);
            Fetch(a => a.SnapReserve);
            Fetch(a => a.Drives);
            Fetch(a => a.CacheRAIDType);

            this.RefreshValues();
        }

        public void RefreshValues()
        {
            this.IntendedAggregateSummary = GetAggregateSummary();
            // GetAggregateSummary falls back to a default summary, so these null checks only
            // matter if that fallback changes. The zero branch gives the same result as the
            // default summary.
            this.IntendedAggregateSummarySize = this.IntendedAggregateSummary != null ? IntendedAggregateSummary.AggregateSize.Value : 0;
            this.IntendedFlashPoolCacheSize = this.IntendedAggregateSummary != null ? IntendedAggregateSummary.FlashPoolCacheSize.Value : 0;
            this.ProvisionedSpace = GetProvisionedSpace();
            this.GuaranteedSpace = GetGuaranteedSpace();
            // Read straight from the aggregate rather than from the summary, so it reflects the
            // aggregate's own cache drive count.
            IntendedCacheDriveCount = aggregate.IntendedCacheDriveCount;
            // Must run after IntendedAggregateSummary is assigned, because GetTotalDriveCount
            // reads it. For example, a summary total of 12 drives plus 2 intended cache drives
            // gives 14.
            this.TotalDriveCount = GetTotalDriveCount();
        }

        #region Inpla Helpers

        public TiB GetProvisionedSpace()
        {
            // Converts the aggregate's byte figure to TiB by passing the unit's name as a string,
            // then casts the result to TiB.
            return (TiB)SizeConverter.ConvertByteToSizeInUnit(aggregate.ProvisionedSpace_Byte(), BinaryStorageUnit.TiB.ToString());
        }

        public TiB GetGuaranteedSpace()
        {
            return (TiB)SizeConverter.ConvertByteToSizeInUnit(aggregate.GuaranteedSpace_Byte(), BinaryStorageUnit.TiB.ToString());
        }

        #endregion

        #region Helpers

        private int GetTotalDriveCount()
        {
            // Assumes IntendedAggregateSummary is already set. Cache drives are added separately
            // from the summary's drive total.
            return IntendedAggregateSummary.DriveCountSummary.TotalCount + aggregate.IntendedCacheDriveCount;
        }

        private AggregateDriveCountAndCapacitySummary GetAggregateSummary()
        {
            AggregateDriveCountAndCapacitySummary aggregateInfo = null;
            // Without capacity info there is nothing to summarize, so the default summary is
            // returned.
            if (this.aggregate.IntendedDriveCapacityInfo != null)
            {
                try
                {
                    aggregateInfo = this.aggregate.SummarizeIntendedDriveCountsAndCapacities();
                }
                catch (ArgumentException)
                {
                    //Expected when getting capacity info for aggregates with no drives.
                }
            }

            // The null-coalescing covers both the skipped summary and the swallowed exception, so
            // callers always receive a summary.
            return aggregateInfo ?? GetDefaultSummary();
        }

        /// <summary>
        /// Zero counts and zero sizes let later reads of drive totals and capacities produce 0
        /// rather than failing on null.
        /// </summary>
        private AggregateDriveCountAndCapacitySummary GetDefaultSummary()
        {
            return new AggregateDriveCountAndCapacitySummary()
            {
                DriveCountSummary = new DriveCountSummary(0, 0),
                AggregateSize = (TiB)new decimal(0),
                SnapReserveSize = (TiB)new decimal(0),
                FlashPoolCacheSize = (TiB)new decimal(0)
            };
        }

        #endregion

        #region Indirect Validation Initialization

        /// <summary>
        /// Only IntendedAggregateSummarySize redirects validation to the underlying aggregate. Any
        /// other property name leaves the target unchanged.
        /// </summary>
        void INeedIndirectValidation.GetNewTarget(string propertyName, IChangeTheValidationTarget targetChanger)
        {
            switch (propertyName)
            {
                case "IntendedAggregateSummarySize":
                    targetChanger.SetNewTarget(aggregate, null);
                    break;

                default:
                    break;
            }
        }

        #endregion
    }

    /// <summary>
    /// Gives the snap reserve of a summary as a decimal, or 0 when the bound value is not a
    /// summary. ConvertBack throws, so this converter only supports one-way bindings.
    /// </summary>
    public class AggregateSummarySnapReserveSizeConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            TiB snapReserveSize = (TiB)new decimal(0);
            var aggregateInfo = value as AggregateDriveCountAndCapacitySummary;
            if (aggregateInfo != null)
            {
                snapReserveSize = aggregateInfo.SnapReserveSize;
            }

            return (decimal)snapReserveSize;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }

    /// <summary>
    /// Same pattern as the snap-reserve converter, but returns the summary's usable size, with 0
    /// for any non-summary value.
    /// </summary>
    public class AggregateSummaryUsableSizeConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            TiB usableSize = (TiB)new decimal(0);
            var aggregateInfo = value as AggregateDriveCountAndCapacitySummary;
            if (aggregateInfo != null)
            {
                usableSize = aggregateInfo.UsableSize;
            }

            return (decimal)usableSize;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
