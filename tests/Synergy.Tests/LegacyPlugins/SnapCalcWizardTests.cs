using System;
using System.Windows.Forms;
using com.galdalor.pelnevan.synergy.plugins.SnapCalcWizard;
using Dundas.Gauges.WinControl;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.Plugin.Interfaces;
using Xunit;

namespace GaldaLor.Synergy.Tests.LegacyPlugins
{
    public class SnapCalcWizardTests
    {
        private class PluginContext : IPluginContext
        {
            public event EventHandler<PluginClosingEventArgs> Closing { add { } remove { } }
            public event EventHandler<PluginShouldAddSystemsEventArgs> AddSystems { add { } remove { } }
            public event EventHandler<PluginShouldSaveStateEventArgs> SaveState;
            public event EventHandler<PluginSavingStateEventArgs> PluginSavingStateChanged { add { } remove { } }
            public string SerializedPluginState { get; set; }
            public IMaintainPluginSettings PluginSettings { get { return null; } }
            public bool IsEntitlementValid(string entitlement) { return false; }
            public bool IsFrameworkInDevelopmentMode { get { return false; } }
            public void LogMetrics(int pluginMetricSubCode, string data) { }
            public void ReportPluginSavingState(bool isPluginReadyForSaving) { }
            public bool PluginUsed(string data) { return true; }
        }

        // modNetworkFormulas is a module of the wizard's assembly, not public.
        private static int Formula(string name, double a, double b)
        {
            Type module = typeof(frmSnapCalcWizard).Assembly.GetType("com.galdalor.pelnevan.synergy.plugins.SnapCalcWizard.modNetworkFormulas");
            return (int)module.GetMethod(name).Invoke(null, new object[] { a, b });
        }

        [Fact]
        public void LatencyMBps_IsTheWindowOverTheRoundTrip()
        {
            // 2,000,000 bytes every 20 ms: 100,000,000 B/s = 100 MB/s.
            Assert.Equal(100, Formula("LatencyMBps", 2000000, 20));
            // No latency: no limit can be worked out, so 0.
            Assert.Equal(0, Formula("LatencyMBps", 2000000, 0));
        }

        [Fact]
        public void LatencyPacketLossMBps_FollowsTheMathisFormula()
        {
            // 1 ms, 0.1 % loss: 1000 / (1·√(0.4/300) + ½·3√(0.6/800)·0.001·1.000032) = 27,355.6 packets/s
            // of 1500 bytes = 40.07 MB/s.
            Assert.Equal(40, Formula("LatencyPacketLossMBps", 1, 0.1));
            // No loss: the formula has no bound, so 0.
            Assert.Equal(0, Formula("LatencyPacketLossMBps", 1, 0));
        }

        [Fact]
        public void Wizard_SteppedThroughWithItsInputs_ShowsThroughputAndTransferTimes()
        {
            var wizard = new frmSnapCalcWizard(null, null, null, new PluginContext());
            wizard.LoadForm();
            var form = new Form();
            form.Controls.Add(wizard);
            form.Show();
            try
            {
                T Find<T>(string name) where T : Control { return (T)wizard.Controls.Find(name, true)[0]; }
                double Gauge(string name) { return Find<GaugeContainer>(name).NumericIndicators["Indicator1"].Value; }
                void Next() { Find<Button>("clNextStep").PerformClick(); }

                Assert.True(Find<GroupBox>("gbStep1").Visible);
                // The data set (step 5) is given first: entering steps 1-4 and each network input
                // recalculate, while step 6, which recalculates last, reports the use with the
                // scenario's systems (no scenario model runs under Mono).
                Find<ComboBox>("cbDataSetSizeUnitOfMeasure").SelectedItem = "GB";
                Find<NumericUpDown>("nudDatasetSize").Value = 100;
                Next();
                Find<RadioButton>("rbCustomBandwidthType").Checked = true;
                Find<NumericUpDown>("nudStartingBandwidthMbps").Value = 100;
                Next();
                Find<NumericUpDown>("nudAvailableBandwidthPercent").Value = 80;
                Next();
                Find<RadioButton>("rbWindowSize2MB").Checked = true;
                Find<NumericUpDown>("nudNetworkLatencymsec").Value = 50;
                Find<NumericUpDown>("nudPacketLossPercent").Value = 1;
                Next();
                Assert.Equal(100m, Find<NumericUpDown>("nudNetTransferSize").Value);
                Assert.True(Find<GroupBox>("gbStep5").Visible);

                // 100 Mbps at 80 % = 10 MB/s; a 2 MB window (1,994,752 bytes) over 50 ms allows 39.9 MB/s,
                // so the link limits: 100 GB = 102,400 MB in 10,240 s = 2 h 50 min 40 s.
                Assert.Equal(10.0, Gauge("gcThroughputIgnoringPacketlossMBps"), 6);
                Assert.Equal(10000.0, Gauge("gcThroughputIgnoringPacketlossKBps"), 6);
                Assert.Equal(0, Gauge("gcTimeIgnoringPacketlossDays"));
                Assert.Equal(2, Gauge("gcTimeIgnoringPacketlossHours"));
                Assert.Equal(50, Gauge("gcTimeIgnoringPacketlossMinutes"));
                Assert.Equal(40.0, Gauge("gcTimeIgnoringPacketlossSeconds"), 6);
                // 1 % loss at 50 ms (Mathis): 1000 / (50·√(4/300) + ½·3√(6/800)·0.01·1.0032) = 173.2 packets/s
                // = 0.2537 MB/s, so 102,400 MB take 403,688 s = 4 d 16 h 8 min 8.2 s.
                Assert.Equal(0.2537, Gauge("gcThroughputWithPacketlossMBps"), 4);
                Assert.Equal(4, Gauge("gcTimeWithPacketlossDays"));
                Assert.Equal(16, Gauge("gcTimeWithPacketlossHours"));
                Assert.Equal(8, Gauge("gcTimeWithPacketlossMinutes"));
                Assert.Equal(8.2, Gauge("gcTimeWithPacketlossSeconds"), 1);
            }
            finally
            {
                form.Close();
            }
        }
    }
}
