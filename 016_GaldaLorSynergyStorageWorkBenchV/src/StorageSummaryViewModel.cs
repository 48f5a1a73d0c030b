/*
 * Keeps a drive-count and capacity summary of one storage system up to date for WPF binding, along
 * with chart series and visibility flags derived from it. The constructor registers weak listeners
 * on the system's drive and controller collections, on each controller's aggregate collection and
 * on each aggregate's property changes. Every event received starts delayTimer, whose action
 * recomputes the report summary, rebuilds both chart series and raises change notices for the
 * derived properties. Properties that read Summary rely on BuildResult having run at least once,
 * since the constructor leaves it unset.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport.Timers;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageWorkBench.Model;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    // ReSharper disable ClassNeverInstantiated.Global

    [AutoNotifyPropertyChanged]
    public partial class StorageSummaryViewModel : IWeakEventListener
    {
        #region Private variables

        /// <summary>
        /// Built with the parameterless BuildResult as its action; ReceiveWeakEvent calls Start on
        /// it rather than rebuilding inline.
        /// </summary>
        private ActionTimer delayTimer;

        #endregion

        #region Public visible properties

        [AutoNotifyProperty]
        public List<ChartSeriesItem> CapacityChartSeries { get; private set; }

        [AutoNotifyProperty]
        public List<ChartSeriesItem> DiskCountChartSeries { get; private set; }

        [AutoNotifyProperty]
        public ReportSummary Summary { get; private set; }

        [AutoNotifyProperty]
        public StorageSystem StorageSystem { get; private set; }

        #endregion

        /// <summary>
        /// Weak event managers let the watched collections and aggregates raise events without
        /// holding this view model alive. Only aggregates present now are covered here;
        /// ReceiveWeakEvent subscribes to ones added later.
        /// </summary>
        public StorageSummaryViewModel(StorageSystem system)
        {
            StorageSystem = system;
            CollectionChangedEventManager.AddListener(StorageSystem.AllDrives, this);
            CollectionChangedEventManager.AddListener(StorageSystem.Controllers, this);
            foreach (Controller controller in StorageSystem.Controllers)
            {
                CollectionChangedEventManager.AddListener(controller.Aggregates, this);
                foreach (Aggregate aggregate in controller.Aggregates)
                {
                    // An empty property name subscribes to changes of every property on the
                    // aggregate.
                    PropertyChangedEventManager.AddListener(aggregate, this, string.Empty);
                }
            }
            delayTimer = new ActionTimer(5, BuildResult);
        }

        public Visibility DedicatedDriveVisibility
        {
            get
            {
                if (StorageSystem.IsESeries())
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        public Visibility DDPSpareDriveVisibility
        {
            get
            {
                // A spare count of 0 collapses the row; any positive count shows it.
                if (Summary.DriveCountSummary.VolumeGroupSpareCount > 0)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        public decimal UsableSize_TiB
        {
            get
            {
                // Once aggregates are defined, the configured size takes the place of the
                // estimated usable size.
                return StorageSystem.HasAggregatesDefined()
                    ? Summary.ConfiguredSize_TiB
                    : Summary.UsableSize_TiB;
            }
        }

        public decimal UsableSize_TB
        {
            get
            {
                // Passes the value through the TiB and TB unit types' explicit conversions, which
                // yields the usable size in TB.
                return (decimal)(TB)(TiB)UsableSize_TiB;
            }
        }

        public Visibility ShowUnAllocatedSize
        {
            get
            {
                return (StorageSystem.HasAggregatesDefined() && Summary.UnallocatedCapacity_TB > 0)
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
        }

        public string YieldLabel
        {
            get
            {
                return (StorageSystem.HasAggregatesDefined())
                    ? "Configured Yield"
                    : "Estimated Yield";
            }
        }

        /// <summary>
        /// Summary must be assigned first, because UsableSize_TB and the other computed properties
        /// read it while the series are built. The computed properties have no setters, so their
        /// notices are raised by hand here.
        /// </summary>
        public void BuildResult(ReportSummary summary)
        {
            Summary = summary;
            CapacityChartSeries = ChartSeriesBuilder.BuildCapacityChartSeriesForSingleSystem(Summary.MarketingCapacity_TB, UsableSize_TB, StorageSystem.HasAggregatesDefined(), "TB");
            DiskCountChartSeries = ChartSeriesBuilder.BuildDiskCountChartSeries(Summary.DriveCountSummary, !StorageSystem.IsESeries());
            // The notices the woven aspect raises after the two series setters.
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("CapacityChartSeries");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("DiskCountChartSeries");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("UsableSize_TB");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("UsableSize_TiB");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("YieldLabel");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("ShowUnAllocatedSize");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("DDPSpareDriveVisibility");
        }

        /// <summary>
        /// Timer action: computes a fresh summary from the current system state and then rebuilds
        /// everything from it.
        /// </summary>
        private void BuildResult()
        {
            Summary = DetermineReportSummary.ReportDriveCountAndCapacityPerSystem(StorageSystem);
            BuildResult(Summary);
        }

        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Any collection change other than one in AllDrives may have added controllers or
            // aggregates, so the subscriptions are refreshed. Aggregate property changes and drive
            // changes go straight to the timer.
            if (e is NotifyCollectionChangedEventArgs && !ReferenceEquals(sender, StorageSystem.AllDrives))
            {
                foreach (Controller controller in StorageSystem.Controllers)
                {
                    // Removing before adding leaves each source with one registration, so an
                    // already watched collection or aggregate does not deliver the same event
                    // twice.
                    CollectionChangedEventManager.RemoveListener(controller.Aggregates, this);
                    CollectionChangedEventManager.AddListener(controller.Aggregates, this);
                    foreach (Aggregate aggregate in controller.Aggregates)
                    {
                        PropertyChangedEventManager.RemoveListener(aggregate, this, string.Empty);
                        PropertyChangedEventManager.AddListener(aggregate, this, string.Empty);
                    }
                }
            }
            delayTimer.Start();
            // True reports the event as handled to the weak event manager.
            return true;
        }
    }
    // ReSharper restore ClassNeverInstantiated.Global
}
