/*
 * Fills a charting control with projected operating costs for an energy load over several spans of
 * a chosen time unit. The constructor captures the chart, the load in BTU per hour, a price, a
 * currency text and a weekly flag, and UpdateChart later reads these to rebuild the chart.
 * UpdateChart picks a list of span counts and a day multiplier from the time frame name, turns the
 * load into a daily cost, and scales large values down by a power of a thousand. It then rewrites
 * the axis title, label formats, subtitle and the points of the series named Costs. The chart must
 * already hold a chart area named Default, a title named Subtitle and that series.
 */
namespace com.galdalor.pelnevan.synergy.plugins.greenVisualizer {
    using System;
    using System.Runtime.CompilerServices;
    using Microsoft.VisualBasic.CompilerServices;

    public class CostChartHelper {
        private Dundas.Charting.WinControl.Chart operatingCostsChart;
        private double totalBtuPerHour;
        private double btuCost;
        private string currency;
        private bool weeklyTimeFrame;
        /// <summary>
        /// Kilowatt-hours in one BTU, so multiplying it by BTU per hour gives kilowatts.
        /// </summary>
        private static double dKWHperBTU = 0.00029307107;

        public CostChartHelper(Dundas.Charting.WinControl.Chart chart, double formTotalBtuPerHour, double formBtuCost, string formCurrency, bool formWeeklyTimeFrame) {
            this.operatingCostsChart = chart;
            this.totalBtuPerHour = formTotalBtuPerHour;
            this.btuCost = formBtuCost;
            this.currency = formCurrency;
            this.weeklyTimeFrame = formWeeklyTimeFrame;
        }

        public Dundas.Charting.WinControl.Chart Chart {
            get {
                return this.operatingCostsChart;
            }
        }

        /// <summary>
        /// Returns the flag from the constructor; UpdateChart chooses its time frame only from its
        /// argument and does not read it.
        /// </summary>
        public bool IsWeeklyTimeFrame {
            get {
                return this.weeklyTimeFrame;
            }
        }

        /// <summary>
        /// Does nothing when the argument is null or matches none of Daily, Weekly, Monthly or
        /// Yearly; the match is case-sensitive because the text-compare flag is false.
        /// </summary>
        public void UpdateChart(string strTimeFrame) {
            if ((strTimeFrame != null)) {
                double dTimeMultiplier;
                object pxTimeFrame;
                int[] timeFrameList = null;
                dTimeMultiplier = 0.0;
                pxTimeFrame = "";
                double dCostPerHour;
                double dCostDivider;
                double dMaxCost;
                Dundas.Charting.WinControl.Series oCostSeries;
                string sMaxCost;
                object pxSymbol;
                Dundas.Charting.WinControl.Axis axisY;
                object realLength;
                object exponent;
                int i;
                int j;
                string sCurrency;
                double cost;
                double costInDivision;
                string switchVar = strTimeFrame;
                if ((Operators.CompareString(switchVar, "Daily", false) == 0)) {
                    // Each list holds span counts in ascending order and the multiplier gives days
                    // per unit, so the last entry is the longest span.
                    timeFrameList = new int[] {
                            1,
                            7,
                            14,
                            30,
                            60};
                    dTimeMultiplier = 1;
                    pxTimeFrame = com.galdalor.pelnevan.synergy.plugins.greenVisualizer.My.Resources.resGreenVisualizer.LBL_DAYS;
                }
                else if ((Operators.CompareString(switchVar, "Weekly", false) == 0)) {
                    timeFrameList = new int[] {
                            1,
                            4,
                            8,
                            12,
                            26};
                    dTimeMultiplier = 7;
                    pxTimeFrame = com.galdalor.pelnevan.synergy.plugins.greenVisualizer.My.Resources.resGreenVisualizer.LBL_WEEKS;
                }
                else if ((Operators.CompareString(switchVar, "Monthly", false) == 0)) {
                    timeFrameList = new int[] {
                            1,
                            2,
                            3,
                            6,
                            12};
                    dTimeMultiplier = 30;
                    pxTimeFrame = com.galdalor.pelnevan.synergy.plugins.greenVisualizer.My.Resources.resGreenVisualizer.LBL_MONTHS;
                }
                else if ((Operators.CompareString(switchVar, "Yearly", false) == 0)) {
                    timeFrameList = new int[] {
                            1,
                            2,
                            3,
                            4,
                            5};
                    dTimeMultiplier = 365;
                    pxTimeFrame = com.galdalor.pelnevan.synergy.plugins.greenVisualizer.My.Resources.resGreenVisualizer.LBL_YEARS;
                }
                if ((timeFrameList != null)) {
                    operatingCostsChart.ChartAreas[("Default")].AxisX.Title = string.Format(com.galdalor.pelnevan.synergy.plugins.greenVisualizer.My.Resources.resGreenVisualizer.LBL_COST_X_AXIS, RuntimeHelpers.GetObjectValue(pxTimeFrame));
                    // The value is a cost per day: BTU per hour times the factor gives kilowatts,
                    // times 24 gives kilowatt-hours per day, times the price. For 10,000 BTU/h at
                    // 0.10, that is 10000 × 0.00029307107 × 24 × 0.10 ≈ 7.03.
                    dCostPerHour = this.btuCost * 24 * this.totalBtuPerHour * dKWHperBTU;
                    // Largest cost on the chart, taken from the last and longest span; Monthly
                    // with a daily cost of 7.03 gives 12 × 7.03 × 30 ≈ 2,532.
                    dMaxCost = System.Math.Round((timeFrameList[(timeFrameList.Length - 1)] * dCostPerHour * dTimeMultiplier), 0);
                    dCostDivider = 1;
                    sMaxCost = dMaxCost.ToString();
                    // When the rounded maximum has more than six characters, the divider becomes
                    // the power of a thousand that covers the extra digits: 12345678 has eight, (8
                    // − 6) / 3 rounds up to 1, giving 1000.
                    if ((sMaxCost.Length > 6)) {
                        realLength = System.Math.Ceiling(((sMaxCost.Length - 6) / 3.0)) * 3;
                        exponent = "1" + new string('0', Conversions.ToInteger(realLength));
                        dCostDivider = double.Parse(Conversions.ToString(exponent));
                    }
                    axisY = this.operatingCostsChart.ChartAreas[("Default")].AxisY;
                    pxSymbol = "";
                    // The currency text must contain a '(' before a ')'; the text between them
                    // names the currency in the subtitle, so "$ (USD)" gives USD, and the divider
                    // is shown only when above 1.
                    if ((this.currency != null)) {
                        j = this.currency.IndexOf('(');
                        i = this.currency.IndexOf(')');
                        sCurrency = this.currency.Substring((j + 1), (i - j - 1));
                        if ((dCostDivider > 1)) {
                            this.operatingCostsChart.Titles[("Subtitle")].Text = string.Format("( x {0:N0} -- in {1} )", dCostDivider, sCurrency);
                        }
                        else {
                            this.operatingCostsChart.Titles[("Subtitle")].Text = string.Format("( in {0} )", sCurrency);
                        }
                        // The symbol is the text before the first space, keeping the space when it
                        // follows two or more characters: "$ (USD)" gives "$", while "EUR (Euro)"
                        // gives "EUR ".
                        i = this.currency.IndexOf(' ');
                        if ((i > 1)) {
                            i = (i + 1);
                        }
                        pxSymbol = this.currency.Substring(0, i);
                        // Quoting the symbol makes the format print it literally before the digits
                        // with group separators.
                        axisY.LabelStyle.Format = string.Format("\'{0}\'#,#", RuntimeHelpers.GetObjectValue(pxSymbol));
                    }
                    oCostSeries = this.operatingCostsChart.Series[("Costs")];
                    // Old points are removed so each call rebuilds the series and point indexes
                    // match list indexes.
                    oCostSeries.Points.Clear();
                    {
                        int forEndVar = (timeFrameList.Length - 1);
                        for (int index = 0; (index <= forEndVar); index = (index + 1)) {
                            cost = (timeFrameList[index] * dCostPerHour * dTimeMultiplier);
                            // Plotted values are divided by the divider, while the tooltip and the
                            // RealCost attribute keep the undivided cost.
                            costInDivision = (cost / dCostDivider);
                            oCostSeries.Points.AddXY(timeFrameList[index], System.Math.Round(costInDivision, 0));
                            // Labels show whole numbers from 100 up and two decimals below that.
                            if ((costInDivision >= 100)) {
                                oCostSeries.Points[index].Label = string.Format("{0}{1:N0}", RuntimeHelpers.GetObjectValue(pxSymbol), costInDivision);
                            }
                            else {
                                oCostSeries.Points[index].Label = string.Format("{0}{1:N2}", RuntimeHelpers.GetObjectValue(pxSymbol), costInDivision);
                            }
                            oCostSeries.Points[index].ToolTip = string.Format(com.galdalor.pelnevan.synergy.plugins.greenVisualizer.My.Resources.resGreenVisualizer.LBL_COST_TOOLTIP, timeFrameList[index], RuntimeHelpers.GetObjectValue(pxTimeFrame), RuntimeHelpers.GetObjectValue(pxSymbol), cost);
                            oCostSeries.Points[index].SetAttribute("RealCost", Conversions.ToString(cost));
                        }
                    }
                    // The axis top is the last point's rounded value, the largest one when the
                    // daily cost is positive, and the interval splits it into as many steps as
                    // there are spans; 2,532 over five spans gives steps of 506.4.
                    axisY.Maximum = oCostSeries.Points[(timeFrameList.Length - 1)].YValues[0];
                    axisY.Interval = (axisY.Maximum / timeFrameList.Length);
                    operatingCostsChart.Refresh();
                }
            }
        }
    }
}
