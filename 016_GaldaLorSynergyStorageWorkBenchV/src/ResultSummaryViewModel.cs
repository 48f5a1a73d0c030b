/*
 * Holds one report summary for display and derives capacity figures in TiB and TB, row
 * visibilities and two chart series from it. The constructor picks the starting unit from the
 * unit-base setting and installs an empty summary, but builds no chart series. BuildResult swaps
 * in a new summary, recomputes the visibilities, raises change notices and then rebuilds the
 * charts. Setting SelectedResultsUnitsIndex swaps the unit label and the two z-orders, then
 * rebuilds the charts in the new unit.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageWorkBench.Model;
using System;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    [AutoNotifyPropertyChanged]
    public partial class ResultSummaryViewModel
    {
        /// <summary>
        /// Index 0 selects the binary (TiB) display and index 1 the decimal (TB) display.
        /// </summary>
        private const int base2Index = 0;
        private const int base10Index = 1;
        /// <summary>
        /// The two ZIndex properties get these values so that the TiB and TB displays stack in
        /// opposite order.
        /// </summary>
        private const int zVisible = 99;
        private const int zHidden = 0;
        private int selectedResultsUnitsIndex;
        public ScenarioModel model;

        public ResultSummaryViewModel(ScenarioModel model)
        {
            this.model = model;
            
            // Any setting other than exactly "base2", null included, falls through to the TB
            // branch.
            if ("base2".Equals(SynergySettings.Instance.GetUnitBase()))
            {
                selectedResultsUnitsIndex = base2Index;
                SelectedResultsUnits = "TiB";
                CapacityZIndexTiB = zVisible;
                CapacityZIndexTB = zHidden;
            }
            else
            {
                selectedResultsUnitsIndex = base10Index;
                SelectedResultsUnits = "TB";
                CapacityZIndexTiB = zHidden;
                CapacityZIndexTB = zVisible;
            }

            // An empty summary lets the derived getters read an object before the first
            // BuildResult call.
            Summary = new ReportSummary();
            ConfiguredCapacityVisible = Visibility.Collapsed;
        }

        public string SelectedResultsUnits { get; set; }

        public int CapacityZIndexTiB { get; set; }

        public int CapacityZIndexTB { get; set; }

        public List<ChartSeriesItem> CapacityChartSeries { get; private set; }

        public List<ChartSeriesItem> DiskCountChartSeries { get; private set; }

        public ReportSummary Summary { get; private set; }

        public Visibility ConfiguredCapacityVisible { get; private set; }

        public Visibility TotalCapacityVisible { get; private set; }

        public Visibility EstimatedCapacityVisible { get; private set; }

        public Visibility UnAllocatedRawCapacityVisible { get; private set; }

        public decimal EstimatedCapacity_TiB
        {
            get
            {
                return Summary.UsableSize_TiB;
            }
        }

        public decimal EstimatedCapacity_TB
        {
            get
            {
                // The casts chain the unit types' conversions, so the TB figure is always derived
                // from the TiB one and the two cannot drift apart.
                return (decimal)(WrappedDecimal)(TB)(TiB)EstimatedCapacity_TiB;
            }
        }

        public decimal ConfiguredCapacity_TiB
        {
            get
            {
                return Summary.ConfiguredSize_TiB;
            }
        }

        public decimal ConfiguredCapacity_TB
        {
            get
            {
                return (decimal)(WrappedDecimal)(TB)(TiB)ConfiguredCapacity_TiB;
            }
        }

        public decimal TotalCapacity_TiB
        {
            get
            {
                // The TB total converts this sum rather than adding the two converted values.
                return EstimatedCapacity_TiB + ConfiguredCapacity_TiB;
            }
        }

        public decimal TotalCapacity_TB
        {
            get
            {
                return (decimal)(WrappedDecimal)(TB)(TiB)TotalCapacity_TiB;
            }
        }

        public string PortStatus { get; set; }

        public string DiskStatusTextColor
        {
            get
            {
                // The status string is compared with the enum member's name, so any text other
                // than "Sufficient" shows red.
                if (Summary.DiskAssignmentStatus.Equals(Enum.GetName(typeof (DiskStatus), DiskStatus.Sufficient)))
                {
                    return "Black";
                }
                return "Red";
            }
        }

        public string SpareDiskStatus
        {
            get { return Summary.SpareDiskStatus; }
        }

        public int SelectedResultsUnitsIndex
        {
            get
            {
                return selectedResultsUnitsIndex;
            }
            set
            {
                selectedResultsUnitsIndex = value;
                // The field is assigned first because these checks read it back through the
                // getter. An index other than 0 or 1 gives both ZIndex properties the hidden value
                // and the label "TB".
                CapacityZIndexTiB = (SelectedResultsUnitsIndex == base2Index) ? zVisible : zHidden;
                CapacityZIndexTB = (SelectedResultsUnitsIndex == base10Index) ? zVisible : zHidden;
                SelectedResultsUnits = (SelectedResultsUnitsIndex == base2Index) ? "TiB" : "TB";
                BuildChart();
            }
        }

        public void BuildResult(ReportSummary summary)
        {
            Summary = summary;
            ConfiguredCapacityVisible = (ConfiguredCapacity_TiB > 0) ? Visibility.Visible : Visibility.Collapsed;
            // If estimated and configured are both 0, the estimated row still shows, so an empty
            // result has a row. If estimated is 0 and configured is 5, only the configured row
            // shows, and the total row stays hidden.
            EstimatedCapacityVisible = (((EstimatedCapacity_TiB > 0) || ((EstimatedCapacity_TiB == 0) && (ConfiguredCapacity_TiB == 0)))) ? Visibility.Visible : Visibility.Collapsed;
            // The unallocated check reads the summary's TB figure, while the other checks use TiB
            // values.
            UnAllocatedRawCapacityVisible = (ConfiguredCapacity_TiB > 0 && summary.UnallocatedCapacity_TB > 0) ? Visibility.Visible : Visibility.Collapsed;
            TotalCapacityVisible = (ConfiguredCapacity_TiB > 0 && EstimatedCapacity_TiB > 0) ? Visibility.Visible : Visibility.Collapsed;

            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("EstimatedCapacity_TiB");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("EstimatedCapacity_TB");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("ConfiguredCapacity_TiB");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("ConfiguredCapacity_TB");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("TotalCapacity_TiB");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("TotalCapacity_TB");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("DiskStatusTextColor");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("SpareDiskStatus");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("YieldLabel");
            // The charts are built last, so they read the summary and the unit that are now in
            // place.
            BuildChart();
        }

        private void BuildChart()
        {
            // The unit is chosen by comparing the label string, so the label must match the index.
            // The marketing capacity is passed in TB whatever unit is chosen.
            var capacity = SelectedResultsUnits == "TB" ? EstimatedCapacity_TB : EstimatedCapacity_TiB;
            var configured = SelectedResultsUnits == "TB" ? ConfiguredCapacity_TB : ConfiguredCapacity_TiB;
            CapacityChartSeries = ChartSeriesBuilder.BuildCapacityChartSeries(Summary.MarketingCapacity_TB, capacity, configured, SelectedResultsUnits);

            // This is true when the model holds at least one StorageSystem for which IsESeries()
            // returns false.
            bool hasAccessTier = model.OfType<StorageSystem>().Where(s => !s.IsESeries()).Any();
            DiskCountChartSeries = ChartSeriesBuilder.BuildDiskCountChartSeries(Summary.DriveCountSummary, hasAccessTier);
            // The notices the woven aspect raises after the two series setters.
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("CapacityChartSeries");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("DiskCountChartSeries");
        }
    }
}
