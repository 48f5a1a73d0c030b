/*
 * Shows a power cost chart built from an EnvironmentalCalculator, plus fixed lists for currency
 * and timeframe pickers. The constructor stores the calculator, copies both lists, subscribes
 * weakly to five of its properties, then builds the first chart series. When any of those five
 * properties changes, ReceiveWeakEvent rebuilds the whole series list and announces CurrencyLabel.
 * The cast to IHaveOnPropertyChangedMethod only works because the AutoNotifyPropertyChanged aspect
 * supplies that interface, since the class does not declare it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Metrics;
using GaldaLor.Synergy.MyPortfolio.Model;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    [AutoNotifyPropertyChanged]
    public partial class CostSummaryViewModel : IWeakEventListener
    {
        #region Private Fields

        /// <summary>
        /// Display strings for the currency picker, each holding a symbol, name and code. The
        /// constructor copies them into CurrencyTypes.
        /// </summary>
        private string[] currencyTypes = new[]
            {
                "$  US Dollars  (USD)",
                "€  Euros  (EUR)",
                "£  UK Pounds  (GBP)",
                "$  Canadian Dollars  (CAD)",
                "$  Australian Dollars  (AUD)",
                "¥  Japanese Yen  (JPY)",
                "₨  Indian Rupees  (INR)",
                "$  New Zealand Dollars  (NZD)",
                "CHF  Swiss Francs  (CHF)",
                "R  South African Rand  (ZAR)"
            };
        private string[] timeframes = new[]
            {
                "Daily",    
                "Weekly",    
                "Monthly",    
                "Yearly",    
            };

        #endregion

        #region Constructors and Destructors

        public CostSummaryViewModel(EnvironmentalCalculator environmentCalculator)
        {
            EnvironmentCalculator = environmentCalculator;
            CurrencyTypes = new List<string>(currencyTypes);
            Timeframes = new List<string>(timeframes);
            AddPropertyChangedListener();
            CostChartSeries = BuildChart();
        }

        private void AddPropertyChangedListener()
        {
            // Weak subscriptions keep the calculator from holding this view model alive. Only
            // these five property names trigger a rebuild, so a change to any other calculator
            // property leaves the chart as it was.
            PropertyChangedEventManager.AddListener(EnvironmentCalculator, this, "LineVoltage");
            PropertyChangedEventManager.AddListener(EnvironmentCalculator, this, "ResultType");
            PropertyChangedEventManager.AddListener(EnvironmentCalculator, this, "PowerCostPerKWH");
            PropertyChangedEventManager.AddListener(EnvironmentCalculator, this, "CurrencyType");
            PropertyChangedEventManager.AddListener(EnvironmentCalculator, this, "Timeframe");
        }

        #endregion

        #region Public Properties

        public EnvironmentalCalculator EnvironmentCalculator { get; private set; }
        public List<ChartSeriesItem> CostChartSeries { get; private set; }
        public List<string> CurrencyTypes { get; private set; }
        public List<string> Timeframes { get; private set; }

        public string CurrencyLabel
        {
            // Returns empty while no currency is chosen, so GetCurrency is called only once
            // CurrencyType is set.
            get { return EnvironmentCalculator.CurrencyType != null ? EnvironmentCalculator.GetCurrency() : string.Empty; }
        }

        #endregion

        #region private methods

        private List<ChartSeriesItem> BuildChart()
        {
            // A new builder is made on every call, so each rebuild yields a fresh list rather than
            // changing the old one.
            return new BuildEnvSummaryChartSeriesData(EnvironmentCalculator).BuildCostSummaryChartSeries();
        }

        #endregion

        #region Implementation of IWeakEventListener

        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Every subscribed property leads to the same full rebuild, and managerType, sender
            // and e are never inspected.
            CostChartSeries = BuildChart();
            // Raised by hand: the aspect that would raise it from the setter is not woven here.
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("CostChartSeries");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("CurrencyLabel");
            // Returning true tells the event manager that the event was handled.
            return true;
        }

        #endregion
    }
}
