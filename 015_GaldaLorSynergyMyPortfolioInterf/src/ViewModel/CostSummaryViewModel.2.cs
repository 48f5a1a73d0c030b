namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    using GaldaLor.Synergy.Core.Aspects;
    using GaldaLor.Synergy.Core.Interfaces;
    using GaldaLor.Synergy.MyPortfolio.Model;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;

    [AutoNotifyPropertyChanged]
    public class CostSummaryViewModel : IWeakEventListener
    {
        public EnvironmentalCalculator EnvironmentCalculator { get; private set; }

        private readonly string[] currencyTypes = { "$  US Dollars  (USD)", 
                                                    "€  Euros  (EUR)", 
                                                    "£  UK Pounds  (GBP)", 
                                                    "$  Canadian Dollars  (CAD)", 
                                                    "$  Australian Dollars  (AUD)", 
                                                    "¥  Japanese Yen  (JPY)", 
                                                    "₨  Indian Rupees  (INR)", 
                                                    "$  New Zealand Dollars  (NZD)", 
                                                    "CHF  Swiss Francs  (CHF)", 
                                                    "R  South African Rand  (ZAR)"};

        private readonly string[] timeframes = { "Daily", 
                                                 "Weekly", 
                                                 "Monthly", 
                                                 "Yearly" };


        public CostSummaryViewModel(EnvironmentalCalculator environmentCalculator)
        {
            EnvironmentCalculator = environmentCalculator;
            CurrencyTypes = new List<string>(currencyTypes);
            Timeframes = new List<string>(timeframes);
            AddPropertyChangedListener();

            CostChartSeries = BuildChart();
        }

        /// <summary>
        /// Add the listener for the EnvironmentCalculator Over-Ride values.
        /// If the user changes the LineVoltage, PowerCostPerKWH, CurrencyType, Timeframe, or
        /// the ResultType (power, cooling, water, other) we need to recaculate the chart.
        /// </summary>
        private void AddPropertyChangedListener()
        {
            PropertyChangedEventManager.AddListener(EnvironmentCalculator, this, "LineVoltage");
            PropertyChangedEventManager.AddListener(EnvironmentCalculator, this, "ResultType");
            PropertyChangedEventManager.AddListener(EnvironmentCalculator, this, "PowerCostPerKWH");
            PropertyChangedEventManager.AddListener(EnvironmentCalculator, this, "CurrencyType");
            PropertyChangedEventManager.AddListener(EnvironmentCalculator, this, "Timeframe");
        }

        public List<ChartSeriesItem> CostChartSeries { get; private set; }

        public List<string> CurrencyTypes { get; private set; }
        public List<string> Timeframes { get; private set; }
        public string CurrencyLabel 
        {
            get
            {
                return EnvironmentCalculator.CurrencyType == null ? string.Empty : EnvironmentCalculator.GetCurrency();
            }
        }

        /// <summary>
        /// Create the chart series item to the be the representative series 
        /// data for the costing report based on environment over-rides.
        /// </summary>
        /// <returns>List of chart series.</returns>
        private List<ChartSeriesItem> BuildChart()
        {
            var csdb = new BuildEnvSummaryChartSeriesData(EnvironmentCalculator);
            return csdb.BuildCostSummaryChartSeries();
        }
        
        /// <summary>
        /// Receives events for the chart to redraw if any of the listeners callback and require
        /// the chart to be re-drawn.
        /// </summary>
        /// <param name="managerType">type of manager: PropertyChanged</param>
        /// <param name="sender">sender of event.</param>
        /// <param name="e">property changed args.</param>
        /// <returns>the listener has processed the event if true.</returns>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            CostChartSeries = BuildChart();
            ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged("CurrencyLabel");
            return true;
        }
    }
}
