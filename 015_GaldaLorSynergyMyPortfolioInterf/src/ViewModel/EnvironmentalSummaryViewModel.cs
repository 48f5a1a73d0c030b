/*
 * Backs an environmental summary where the user picks a preferred cabinet, edits its weight and
 * maximum weight in "lbs" or "kg", and exports or prints the data. The choices come from cabinets
 * already in the scenario plus configured cabinets not yet in it. The preferred cabinet lives on
 * the Model of the wrapped EnvironmentalCalculator, and the allocation and cost summary view
 * models share that calculator. Switching cabinets moves weak property-change listeners to the new
 * cabinet, re-reads the displayed weights and raises total notifications. ReceiveWeakEvent handles
 * later cabinet edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.MyPortfolio.Interface.Utility;
using GaldaLor.Synergy.MyPortfolio.Model;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Data;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    [AutoNotifyPropertyChanged]
    public partial class EnvironmentalSummaryViewModel : IWeakEventListener
    {
        public EnvironmentalCalculator EnvironmentCalculator { get; private set; }

        public ComposableCommand ExportCommand { get; private set; }

        public ComposableCommand PrintCommand { get; private set; }

        public IEnumerable<CabinetInformation> CabinetInformations { get; set; }

        /// <summary>
        /// The setter works in a fixed order: detach the old cabinet, attach the new one, refresh
        /// weights, add listeners, then notify totals. This order keeps the totals and chart
        /// reading the new cabinet.
        /// </summary>
        public CabinetInformation PreferredCabinet
        {
            get { return EnvironmentCalculator.Model.PreferredCabinet; }
            set
            {
                var model = EnvironmentCalculator.Model;

                var oldPreferred = model.PreferredCabinet;
                // Removes the same property subscriptions that AddListenersForCabinetProperties
                // and the allocation summary added, then clears the old cabinet's Model link.
                if (oldPreferred != null)
                {
                    PropertyChangedEventManager.RemoveListener(oldPreferred, this, "RackUnits");
                    PropertyChangedEventManager.RemoveListener(oldPreferred, this, "MaxWeight");
                    PropertyChangedEventManager.RemoveListener(oldPreferred, this, "Outlets");
                    PropertyChangedEventManager.RemoveListener(oldPreferred, this, "Amps");
                    PropertyChangedEventManager.RemoveListener(oldPreferred, AllocationSummaryViewModel, "Amps");
                    PropertyChangedEventManager.RemoveListener(oldPreferred, AllocationSummaryViewModel, "RackUnits");
                    PropertyChangedEventManager.RemoveListener(oldPreferred, AllocationSummaryViewModel, "Weight");
                    oldPreferred.Model = null;
                    var unused = oldPreferred.RackUnits;
                }

                model.PreferredCabinet = value;
                if (value != null)
                {
                    // Links the cabinet back to the scenario model it now belongs to.
                    model.PreferredCabinet.Model = model;
                }
                
                // Runs with the new cabinet already stored, so displayed weights come from it;
                // with null both weights become 0.
                InitializeWeights();
                if (value != null)
                {
                    // Listeners are added only for a non-null cabinet;
                    // AddListenersForCabinetProperties reads PreferredCabinet, which now returns
                    // value.
                    AllocationSummaryViewModel.AddListenerForCabinetProperties();
                    AllocationSummaryViewModel.InitializeChartSeriesData();
                    AddListenersForCabinetProperties();
                }

                ((IHaveOnPropertyChangedMethod)EnvironmentCalculator).OnPropertyChanged("TotalAmps");
                ((IHaveOnPropertyChangedMethod)EnvironmentCalculator).OnPropertyChanged("TotalRackUnits");
                ((IHaveOnPropertyChangedMethod)EnvironmentCalculator).OnPropertyChanged("TotalOutlets");
                ((IHaveOnPropertyChangedMethod)EnvironmentCalculator).OnPropertyChanged("TotalWeight");
                
                if (value != null)
                {
                    // Places the calculator's rack position from the new cabinet's rack unit
                    // count.
                    EnvironmentCalculator.IdentifyRackPosition(value.RackUnits);
                }
            }
        }

        /// <summary>
        /// Subscribes this view model to four cabinet properties, and ReceiveWeakEvent handles each
        /// of them; the PreferredCabinet setter removes exactly these names.
        /// </summary>
        private void AddListenersForCabinetProperties()
        {
            PropertyChangedEventManager.AddListener(PreferredCabinet, this, "RackUnits");
            PropertyChangedEventManager.AddListener(PreferredCabinet, this, "MaxWeight");
            PropertyChangedEventManager.AddListener(PreferredCabinet, this, "Outlets");
            PropertyChangedEventManager.AddListener(PreferredCabinet, this, "Amps");
        }

        /// <summary>
        /// Holds the figure as shown in WeightUnit; the setter converts it to the stored unit
        /// before writing to the cabinet.
        /// </summary>
        public decimal PreferredCabinetWeight
        {
            get { return preferredCabinetWeight; }
            set { SetCabinetWeight(value); }
        }

        public decimal PreferredCabinetMaxWeight
        {
            get { return preferredCabinetMaxWeight; }
            set { SetCabinetMaxWeight(value); }
        }

        /// <summary>
        /// False before the calculator exists and whenever no cabinet is chosen; it guards every
        /// write to the cabinet.
        /// </summary>
        public bool PreferredCabinetSelected
        {
            get { return (EnvironmentCalculator != null && EnvironmentCalculator.Model.PreferredCabinet != null); }
        }

        public string WeightUnit
        {
            get { return preferredCabinetWeightUnit; }
            // Passes the unit to the calculator and the allocation summary, rebuilds the chart and
            // refreshes TotalWeight; it does not reconvert the held preferredCabinetWeight.
            set
            {
                preferredCabinetWeightUnit = value;
                EnvironmentCalculator.PreferredCabinetWeightUnit = value;
                AllocationSummaryViewModel.CabinetWeightUnit = value;
                AllocationSummaryViewModel.InitializeChartSeriesData();
                ((IHaveOnPropertyChangedMethod)EnvironmentCalculator).OnPropertyChanged("TotalWeight");
            }
        }

        public string MaxWeightUnit
        {
            get { return preferredCabinetMaxWeightUnit; }
            set
            {
                preferredCabinetMaxWeightUnit = value;
                EnvironmentCalculator.PreferredCabinetMaxWeightUnit = value;
                ((IHaveOnPropertyChangedMethod)EnvironmentCalculator).OnPropertyChanged("TotalWeight");
            }
        }

        /// <summary>
        /// The displayed value is kept even with no cabinet chosen; the model is written only when
        /// one is selected.
        /// </summary>
        private void SetCabinetWeight(decimal value)
        {
            preferredCabinetWeight = value;
            if (PreferredCabinetSelected)
            {
                EnvironmentCalculator.Model.PreferredCabinet.Weight = ConvertToWeightUnit(value, WeightUnit);
            }
        }

        private void SetCabinetMaxWeight(decimal value)
        {
            preferredCabinetMaxWeight = value;
            if (PreferredCabinetSelected)
            {
                EnvironmentCalculator.Model.PreferredCabinet.MaxWeight = ConvertToWeightUnit(value, MaxWeightUnit);
                ((IHaveOnPropertyChangedMethod)EnvironmentCalculator).OnPropertyChanged("TotalWeight");
            }
        }

        /// <summary>
        /// Assigns the backing fields directly instead of using the setters, so nothing is written
        /// back to the cabinet. The five notifications then refresh the bound view.
        /// </summary>
        private void InitializeWeights()
        {
            preferredCabinetWeight = (PreferredCabinetSelected ? 
                ConvertStoredToDisplayedWeightUnit(EnvironmentCalculator.Model.PreferredCabinet.Weight, WeightUnit) : 0);

            preferredCabinetMaxWeight = (PreferredCabinetSelected ? 
                ConvertStoredToDisplayedWeightUnit(EnvironmentCalculator.Model.PreferredCabinet.MaxWeight, MaxWeightUnit) : 0);
                
            ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged("WeightUnit");
            ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged("PreferredCabinetWeight");
            ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged("PreferredCabinetMaxWeight");
            ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged("PreferredCabinet");
            ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged("PreferredCabinetSelected");
        }

        /// <summary>
        /// Turns a displayed figure into the stored unit: "kg" divides by PoundsToKilograms, and
        /// any other unit string passes through unchanged.
        /// </summary>
        private static decimal ConvertToWeightUnit(decimal incoming, string unit)
        {
            if ("kg".Equals(unit))
            {
                return incoming / EnvironmentalCalculator.PoundsToKilograms;
            }
            return incoming;
        }

        /// <summary>
        /// Inverse of ConvertToWeightUnit: for "kg" it multiplies, so a value entered in kg and
        /// read back returns the same figure up to decimal rounding.
        /// </summary>
        private static decimal ConvertStoredToDisplayedWeightUnit(decimal incoming, string unit)
        {
            if ("kg".Equals(unit))
            {
                return incoming * EnvironmentalCalculator.PoundsToKilograms;
            }
            return incoming;
        }
       
        private void AttachCommands()
        {
            ExportCommand = new ComposableCommand(ExportButtonClicked);
            PrintCommand = new ComposableCommand(PrintButtonClicked);
        }

        /// <summary>
        /// Each click builds a fresh exporter over this view model, so it reads current values; the
        /// print handler does the same.
        /// </summary>
        private void ExportButtonClicked()
        {
            var exportData = new ExportEnvironmentDataToFile(this);
            exportData.ExportDataToFile();
        }

        private void PrintButtonClicked()
        {
            var exportData = new ExportEnvironmentDataToFile(this);
            exportData.Print();
        }

        public AllocationSummaryViewModel AllocationSummaryViewModel { get; private set; }

        public CostSummaryViewModel CostSummaryViewModel { get; private set; }

        /// <summary>
        /// Assumes the event args are PropertyChangedEventArgs; only the four names subscribed in
        /// AddListenersForCabinetProperties reach here from this view model's subscriptions.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, System.EventArgs e)
        {
            // Events arriving while no cabinet is chosen are ignored, yet still reported as
            // handled.
            if (PreferredCabinet != null)
            {
                if ((e as PropertyChangedEventArgs).PropertyName.Equals("RackUnits"))
                {
                    EnvironmentCalculator.IdentifyRackPosition(PreferredCabinet.RackUnits);
                }
                else
                {
                    // A new MaxWeight first updates the weight info of every environmental. Then
                    // the view is rebuilt, as it is for Outlets and Amps.
                    if ((e as PropertyChangedEventArgs).PropertyName.Equals("MaxWeight"))
                    {
                        foreach (var environmental in EnvironmentCalculator.Environmentals)
                        {
                            EnvironmentCalculator.UpdateCabinetWeightInfoBasedOnSelectedUnit(environmental);
                        }
                    }
                    EnvironmentCalculator.CreateEnvironmentalsView(EnvironmentCalculator.Environmentals);
                }
            }
            
            return true;
        }

        /// <summary>
        /// Backing values in the display units, not the stored unit.
        /// </summary>
        private decimal preferredCabinetWeight;
        private decimal preferredCabinetMaxWeight;
        private string preferredCabinetWeightUnit;

        private string preferredCabinetMaxWeightUnit;
        
        public EnvironmentalSummaryViewModel(
            ScenarioModel scenarioModel, Project project, ScenarioMetadata scenario)
        {
            EnvironmentCalculator = new EnvironmentalCalculator(scenarioModel, project, scenario);
            // Cabinets already stored in the scenario keep their existing objects and data.
            var existingCabinetInformations = scenarioModel.OfType<CabinetInformation>();

            // The query is deferred, so it runs again each time CabinetInformations is enumerated.
            // Each run yields new CabinetInformation objects for configs whose EnvCabinetConfigId
            // is not already used by a scenario cabinet.
            var newCabinetInformations =
                from c in LazyDataManagerLoader.DataManager.EnvCabinetConfig
                where !existingCabinetInformations.Select(e => e.CabinetModel.EnvCabinetConfigId)
                            .Contains(c.EnvCabinetConfigId)
                select new CabinetInformation { CabinetModel = c };

            CabinetInformations = existingCabinetInformations.Concat(newCabinetInformations);

            AttachCommands();

            // Must exist before WeightUnit is set, because that setter calls into
            // AllocationSummaryViewModel.
            AllocationSummaryViewModel = new AllocationSummaryViewModel(EnvironmentCalculator);
            WeightUnit = "lbs";
            MaxWeightUnit = "lbs";
            // Runs after both units are "lbs", so a preloaded cabinet's weights are shown without
            // kg conversion.
            InitializeWeights();

            CostSummaryViewModel = new CostSummaryViewModel(EnvironmentCalculator);

            // A preferred cabinet saved in the scenario gets the same listener and chart setup the
            // PreferredCabinet setter would give it.
            if (PreferredCabinet != null)
            {
                AllocationSummaryViewModel.AddListenerForCabinetProperties();
                AllocationSummaryViewModel.InitializeChartSeriesData();
                AddListenersForCabinetProperties();
            }
        }
    }
}
