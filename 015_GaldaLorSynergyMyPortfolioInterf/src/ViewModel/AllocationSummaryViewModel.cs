/*
 * Turns an EnvironmentalCalculator's results into three chart series, for amps, rack units and
 * weight, for a summary view. The constructor takes the calculator's Environmentals collection and
 * subscribes, through weak property-change listeners, to selected properties on the calculator and
 * on its model's preferred cabinet. Any such change reaches ReceiveWeakEvent, which rebuilds every
 * series and re-announces the calculator's totals. Because the listeners are weak, the calculator
 * does not keep this view model alive.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    using Type = System.Type;
    using EventArgs = System.EventArgs;

    using System.Collections.Generic;
    using Model;
    using Core.Interfaces;
    using System.Windows;

    [AutoNotifyPropertyChanged]
    public partial class AllocationSummaryViewModel : IWeakEventListener
    {
        /// <summary>
        /// Source for every series build and for the Environmentals collection; it is set once, in
        /// the constructor.
        /// </summary>
        private EnvironmentalCalculator environmentCalculator;

        ObservableCollection<Environmental> environmentals;
        public ObservableCollection<Environmental> Environmentals
        {
            get => this.environmentals;
            private set => this.environmentals = value;
        }

        private string cabinetWeightUnit;
        public string CabinetWeightUnit
        {
            get => this.cabinetWeightUnit;
            set => this.cabinetWeightUnit = value;
        }
        
        List<ChartSeriesItem> ampAllocationsChartSeries;
        public List<ChartSeriesItem> AmpAllocationsChartSeries
        {
            get => this.ampAllocationsChartSeries;
            private set => this.ampAllocationsChartSeries = value;
        }

        List<ChartSeriesItem> rackUnitAllocationsChartSeries;
        public List<ChartSeriesItem> RackUnitAllocationsChartSeries
        {
            get => this.rackUnitAllocationsChartSeries;
            private set => this.rackUnitAllocationsChartSeries = value;
        }
        List<ChartSeriesItem> weightAllocationsChartSeries;
        public List<ChartSeriesItem> WeightAllocationsChartSeries
        {
            get => this.weightAllocationsChartSeries;
            private set => this.weightAllocationsChartSeries = value;
        }

        public AllocationSummaryViewModel(EnvironmentalCalculator environmentCalculator)
        {            
            this.CabinetWeightUnit = "lbs";            
            this.environmentCalculator = environmentCalculator;        
            // Holds the calculator's own collection instance, so changes made to it through the
            // calculator show up here too.
            this.Environmentals = environmentCalculator.Environmentals;

            // Listeners are added before the first build, and CabinetWeightUnit is set before
            // both, because the series builder reads the unit when it is created.
            AddPropertyChangedListener();
            this.InitializeChartSeriesData();            
        }

        void AddPropertyChangedListener()
        {
            PropertyChangedEventManager.AddListener(this.environmentCalculator, this, "LineVoltage");
            PropertyChangedEventManager.AddListener(this.environmentCalculator, this, "ResultType");
            PropertyChangedEventManager.AddListener(this.environmentCalculator, this, "ResultUnit");
            PropertyChangedEventManager.AddListener(this.environmentCalculator, this, "PreferedCabinet");
            
            // With no preferred cabinet at construction, no cabinet listeners exist until
            // AddListenerForCabinetProperties is called.
            if (this.environmentCalculator.Model.PreferredCabinet != null)
            {
                this.AddListenerForCabinetProperties();
            }            
        }

        /// <summary>
        /// Listens to the cabinet object present at call time; a cabinet assigned later is not
        /// covered unless this is called again.
        /// </summary>
        public void AddListenerForCabinetProperties()
        {
            PropertyChangedEventManager.AddListener(this.environmentCalculator.Model.PreferredCabinet, this, "Amps");
            PropertyChangedEventManager.AddListener(this.environmentCalculator.Model.PreferredCabinet, this, "RackUnits");
            PropertyChangedEventManager.AddListener(this.environmentCalculator.Model.PreferredCabinet, this, "Weight");
        }

        /// <summary>
        /// Each series is replaced by a new list rather than edited in place, and each is
        /// announced, with the unit the weight series was built in.
        /// </summary>
        public void InitializeChartSeriesData()
        {
            // The builder takes the weight unit now, so a later change to CabinetWeightUnit only
            // affects series after the next rebuild.
            var buildChartSeries = new BuildEnvSummaryChartSeriesData(this.environmentCalculator, CabinetWeightUnit);

            this.AmpAllocationsChartSeries  = buildChartSeries.BuildAmpAlloctionsChartSeries();
            this.RackUnitAllocationsChartSeries = buildChartSeries.BuildRackUnitAllocationsChartSeries();
            this.WeightAllocationsChartSeries = buildChartSeries.BuildWeightAllocationsChartSeries();
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("AmpAllocationsChartSeries");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("RackUnitAllocationsChartSeries");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("WeightAllocationsChartSeries");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("CabinetWeightUnit");
        }

        /// <summary>
        /// Ignores which source or property raised the event: any listened change rebuilds all
        /// three series in full.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // The series are rebuilt first; then the calculator's total properties are announced
            // so that bindings to them re-read their values.
            this.InitializeChartSeriesData();
            
            ((IHaveOnPropertyChangedMethod)this.environmentCalculator).OnPropertyChanged("TotalAmps");
            ((IHaveOnPropertyChangedMethod)this.environmentCalculator).OnPropertyChanged("TotalRackUnits");
            ((IHaveOnPropertyChangedMethod)this.environmentCalculator).OnPropertyChanged("TotalOutlets");
            ((IHaveOnPropertyChangedMethod)this.environmentCalculator).OnPropertyChanged("TotalWeight");

            // Returning true tells the weak event manager that this listener handled the event.
            return true;
        }
    }
}
