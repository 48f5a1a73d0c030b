/*
 * Drives a step-by-step wizard that estimates network transfer throughput and transfer time from a
 * bandwidth, a usable-bandwidth percent, a TCP window size, latency, packet loss and a data set
 * size. The constructor only stores the plugin, the portfolio source node and the owner, and hooks
 * the owner's SaveState event. The controls exist only after LoadForm runs InitializeUserControl,
 * which builds the designer controls, loads network presets from an embedded XML resource into two
 * parallel combo boxes and fills the remaining lists. LoadForm then rehydrates saved values if a
 * source node was given, and turns on AllowRecalculate, the flag that lets Recalculate write the
 * converted rates, the latency and packet-loss limits and the day/hour/minute/second gauges. The
 * change handlers share the modifiedByUser and initComplete flags, and Previous/Next move
 * SnapCalcWizardStep between 1 and 6.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using com.galdalor.pelnevan.synergy.plugins.common;
using Microsoft.VisualBasic.CompilerServices;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Plugin.Interfaces;
using System.ComponentModel;
using Microsoft.VisualBasic;
using System.Globalization;
using System.Runtime.CompilerServices;
using Syncfusion.Windows.Forms.Tools;
using Dundas.Gauges.WinControl;

namespace com.galdalor.pelnevan.synergy.plugins.SnapCalcWizard
{
    public partial class frmSnapCalcWizard : UserControl
    {

        #region ControlDeclarations

        /// <summary>
        /// Each control property wraps a backing field; the Synchronized attribute makes the setter
        /// lock on the instance, and most setters do nothing but store the value.
        /// </summary>
        internal virtual GaugeContainer gcTimeWithPacketlossSeconds
        {
            get
            {
                return _gcTimeWithPacketlossSeconds;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _gcTimeWithPacketlossSeconds = value;
            }
        }
        internal virtual Label Label52
        {
            get
            {
                return _Label52;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label52 = value;
            }
        }
        internal virtual GaugeContainer gcTimeWithPacketlossHours
        {
            get
            {
                return _gcTimeWithPacketlossHours;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _gcTimeWithPacketlossHours = value;
            }
        }
        internal virtual GaugeContainer gcTimeWithPacketlossDays
        {
            get
            {
                return _gcTimeWithPacketlossDays;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _gcTimeWithPacketlossDays = value;
            }
        }
        internal virtual Label Label53
        {
            get
            {
                return _Label53;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label53 = value;
            }
        }
        internal virtual Label Label54
        {
            get
            {
                return _Label54;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label54 = value;
            }
        }
        internal virtual Label Label72
        {
            get
            {
                return _Label72;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label72 = value;
            }
        }
        internal virtual Label Label74
        {
            get
            {
                return _Label74;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label74 = value;
            }
        }
        internal virtual GaugeContainer gcThroughputWithPacketlossKBps
        {
            get
            {
                return _gcThroughputWithPacketlossKBps;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _gcThroughputWithPacketlossKBps = value;
            }
        }
        internal virtual Label Label76
        {
            get
            {
                return _Label76;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label76 = value;
            }
        }
        internal virtual Label Label77
        {
            get
            {
                return _Label77;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label77 = value;
            }
        }
        internal virtual Label Label80
        {
            get
            {
                return _Label80;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label80 = value;
            }
        }
        internal virtual Label lblNetTransferTimeIgnoringPacketlossSeconds2
        {
            get
            {
                return _lblNetTransferTimeIgnoringPacketlossSeconds2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblNetTransferTimeIgnoringPacketlossSeconds2 = value;
            }
        }
        internal virtual Label lblNetTransferTimeWithPacketlossSeconds2
        {
            get
            {
                return _lblNetTransferTimeWithPacketlossSeconds2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblNetTransferTimeWithPacketlossSeconds2 = value;
            }
        }
        internal virtual Label lblNetTransferTimeWithPacketlossSeconds
        {
            get
            {
                return _lblNetTransferTimeWithPacketlossSeconds;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblNetTransferTimeWithPacketlossSeconds = value;
            }
        }
        internal virtual Label lblNetCalculation2
        {
            get
            {
                return _lblNetCalculation2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblNetCalculation2 = value;
            }
        }
        internal virtual Label Label83
        {
            get
            {
                return _Label83;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label83 = value;
            }
        }
        internal virtual Label Label82
        {
            get
            {
                return _Label82;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label82 = value;
            }
        }
        internal virtual RadioButton rbModeBasic
        {
            get
            {
                return _rbModeBasic;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Moves the CheckedChanged subscription to HandleControlValueChanged from the old
                // button to the new one, so reassigning the property never leaves the handler on a
                // discarded button or attaches it twice; a freshly built delegate can remove the
                // old one because delegates over the same target and method compare equal.
                EventHandler handler = new EventHandler(HandleControlValueChanged);
                if (_rbModeBasic != null)
                {
                    _rbModeBasic.CheckedChanged -= handler;
                }
                _rbModeBasic = value;
                if (_rbModeBasic != null)
                {
                    _rbModeBasic.CheckedChanged += handler;
                }
            }
        }

        internal virtual RadioButton rbModeAdvanced
        {
            get
            {
                return _rbModeAdvanced;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same detach-then-attach pattern as rbModeBasic, for the advanced-mode button.
                EventHandler handler = new EventHandler(HandleControlValueChanged);
                if (_rbModeAdvanced != null)
                {
                    _rbModeAdvanced.CheckedChanged -= handler;
                }
                _rbModeAdvanced = value;
                if (_rbModeAdvanced != null)
                {
                    _rbModeAdvanced.CheckedChanged += handler;
                }
            }
        }
        internal virtual TabControlEx TabControlWizard
        {
            get
            {
                return _TabControlWizard;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _TabControlWizard = value;
            }
        }
        internal virtual TabPage TabPage1
        {
            get
            { return _TabPage1; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _TabPage1 = value;
            }
        }
        internal virtual TabPage TabPage2
        {
            get
            { return _TabPage2; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _TabPage2 = value;
            }
        }
        internal virtual TabPage TabPage3
        {
            get
            { return _TabPage3; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _TabPage3 = value;
            }
        }
        internal virtual TabPage TabPage4
        {
            get
            { return _TabPage4; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _TabPage4 = value;
            }
        }
        internal virtual TabPage TabPage5
        {
            get
            { return _TabPage5; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _TabPage5 = value;
            }
        }
        internal virtual TabPage TabPage6
        {
            get
            { return _TabPage6; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _TabPage6 = value;
            }
        }
        internal virtual TabPage TabPage7
        {
            get
            { return _TabPage7; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _TabPage7 = value;
            }
        }

        internal virtual PictureBox PictureBox11
        {
            get
            { return _PictureBox11; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _PictureBox11 = value;
            }
        }
        #endregion

        /// <summary>
        /// Only stores references and culture data; no control exists yet, so LoadForm must run
        /// before any control property is used.
        /// </summary>
        public frmSnapCalcWizard(IPlugin plugin, ScenarioModel scenarioModel, pluginAPI.MyPortfolioDataRootNode mpsource, IPluginContext owner)
        {
            Load += new System.EventHandler(frmSnapCalcWizard_Load);
            modifiedByUser = false;
            bDisableUpdateSpecs = false;
            mpOriginalData = null;
            // Recalculate returns at once while this is false, so value-changed events raised
            // during construction and loading compute nothing.
            AllowRecalculate = false;
            // fmtEnUs, taken from this culture, is what InitData uses to parse preset bandwidths
            // the same way whatever the user's own culture is.
            cultureEnUS = System.Globalization.CultureInfo.GetCultureInfo(strDefaultLocale);
            fmtEnUs = cultureEnUS.NumberFormat;
            fmtDateEnUs = cultureEnUS.DateTimeFormat;
            myPlugin = plugin;
            myMPSource = mpsource;
            this.Owner = owner;
            this.scenarioModel = scenarioModel;
            // CopyToMyPortfolio runs each time the owner raises SaveState, from construction on.
            Owner.SaveState += new EventHandler<PluginShouldSaveStateEventArgs>(CopyToMyPortfolio);
        }

        private void frmSnapCalcWizard_Load(System.Object sender, System.EventArgs e)
        {
        }
        public void LoadForm()
        {
            // Builds and fills the controls; it must precede every line below, since each of them
            // touches those controls.
            InitializeUserControl();
            cbDefinedBandwidthLookUp.Enabled = true;
            cbDefinedBandwidthLookUp.Visible = true;
            nudStartingBandwidthMbps.Enabled = false;
            TabControlWizard.ShowTabs = false;
            // When the current culture groups digits with neither ',' nor '.', the four throughput
            // gauges are given the "F" format string.
            if (!(Operators.CompareString(CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator, ",", false) == 0) & !(Operators.CompareString(CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator, ".", false) == 0))
            {
                gcThroughputIgnoringPacketlossKBps.NumericIndicators["Indicator1"].FormatString = "F";
                gcThroughputIgnoringPacketlossMBps.NumericIndicators["Indicator1"].FormatString = "F";
                gcThroughputWithPacketlossKBps.NumericIndicators["Indicator1"].FormatString = "F";
                gcThroughputWithPacketlossMBps.NumericIndicators["Indicator1"].FormatString = "F";
            }

            // Rehydrate is skipped when no portfolio node was passed, leaving the defaults set by
            // InitializeUserControl.
            if ((myMPSource) != null)
                Rehydrate(myMPSource);

            // Resets the flag after loading so the restored or default state counts as unchanged;
            // handlers such as cbPredefinedBandwidth_SelectedIndexChanged set it to true whenever
            // they run.
            modifiedByUser = false;
            // Recalculation is enabled only now, once every input holds its loaded value, and a
            // single pass fills all outputs.
            AllowRecalculate = true;
            Recalculate();
        }

        protected void InitializeUserControl()
        {
            // While initComplete is false the bandwidth radio handlers skip their bodies, so
            // events raised as the designer builds controls and InitData selects presets change
            // nothing.
            initComplete = false;
            SuspendLayout();
            InitializeComponent();
            InitData();
            Populate_Controls();
            initComplete = true;
            ResumeLayout();
            // The wizard starts on step 1; the Previous and Next handlers keep it within 1 to 6.
            SnapCalcWizardStep = 1;
            // Called with a null sender so it syncs the bandwidth controls with the preselected
            // preset without setting modifiedByUser.
            rbPredefinedBandwidth_CheckedChanged(null, null);
        }

        private void Populate_Controls()
        {
            cbReplicationTechnologyOperatingSystem.Items.Add("Pre-DOT 7.3");
            cbReplicationTechnologyOperatingSystem.Items.Add("DOT 7.3 or higher");
            // Index 1 makes "DOT 7.3 or higher" the default.
            cbReplicationTechnologyOperatingSystem.SelectedIndex = 1;
            cbDataSetSizeUnitOfMeasure.Items.Add("MB");
            cbDataSetSizeUnitOfMeasure.Items.Add("GB");
            cbDataSetSizeUnitOfMeasure.Items.Add("TB");
            // Index 1 makes GB the default unit, which Recalculate turns into megabytes by
            // multiplying by 1024.
            cbDataSetSizeUnitOfMeasure.SelectedIndex = 1;
            ComboBox cb = cbDefinedBandwidthLookUp;
            // The lookup combo is bound to NetworkList and shows each item's NetworkName.
            cb.DataSource = NetworkList;
            cb.DisplayMember = "NetworkName";
            cb = null;
        }

        private void rbPredefinedBandwidth_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (sender != null)
                modifiedByUser = true;
            // Returns without effect until InitializeUserControl marks setup complete.
            if (initComplete)
            {
                // Preset mode shows the lookup combo and locks the Mbps box, whose value then
                // comes from the selected preset string; custom mode does the reverse and replaces
                // the description with a fixed label.
                if (rbDefinedBandwidthType.Checked == true)
                {
                    cbDefinedBandwidthLookUp.Enabled = true;
                    cbDefinedBandwidthLookUp.Visible = true;
                    nudStartingBandwidthMbps.Enabled = false;
                    double dblBW = default;
                    // Items have the form "Name, Mbps: 100, Description: text" as built in
                    // InitData; InStr is 1-based, so i + 15 skips the 15 characters of ",
                    // Description: " and leaves "text".
                    string str = Conversions.ToString(cbDefinedBandwidth.SelectedItem);
                    int i = Strings.InStr(str, ", Description: ", CompareMethod.Text);
                    if (i > 0)
                    {
                        ((TextBox)tbBandwidthTypeDescription).Text = Strings.Mid(str, i + 15);
                    }
                    str = Strings.Left(str, i - 1);
                    i = Strings.InStr(str, ", Mbps: ", CompareMethod.Text);
                    if (i > 0)
                    {
                        dblBW = Conversions.ToDouble(Strings.Mid(str, i + 8));
                        // The parsed value must lie within the numeric box's Minimum and Maximum,
                        // or setting Value throws.
                        nudStartingBandwidthMbps.Value = (decimal)dblBW;
                    }
                }
                else
                {
                    cbDefinedBandwidthLookUp.Enabled = false;
                    cbDefinedBandwidthLookUp.Visible = false;
                    nudStartingBandwidthMbps.Enabled = true;
                    ((TextBox)tbBandwidthTypeDescription).Text = "Custom Transfer Speed (Bandwidth)";
                }
            }
        }

        private void rbCustomBandwidth_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (sender != null)
                modifiedByUser = true;
            if (initComplete)
            {
                // Toggles the same controls as rbPredefinedBandwidth_CheckedChanged, but in preset
                // mode it leaves the Mbps value and the description untouched.
                if (rbDefinedBandwidthType.Checked == true)
                {
                    cbDefinedBandwidthLookUp.Enabled = true;
                    cbDefinedBandwidthLookUp.Visible = true;
                    nudStartingBandwidthMbps.Enabled = false;
                }
                else
                {
                    cbDefinedBandwidthLookUp.Enabled = false;
                    cbDefinedBandwidthLookUp.Visible = false;
                    nudStartingBandwidthMbps.Enabled = true;
                    ((TextBox)tbBandwidthTypeDescription).Text = "Custom Transfer Speed (Bandwidth)";
                }
            }
        }
        private XmlDocument getNetworkXml()
        {
            XmlDocument loRtnDoc = new XmlDocument();
            XmlTextReader loXmlDoc2;
            // The preset list is embedded as a resource string and parsed from memory.
            StringReader lsr = new StringReader(My.Resources.Resources.NetworkInfo.ToString());
            loXmlDoc2 = new XmlTextReader(lsr);
            // With no resolver, the reader fetches no external DTDs or entities while loading the
            // resource.
            loXmlDoc2.XmlResolver = null;
            loRtnDoc.Load(loXmlDoc2);
            // Load has already read the whole input into loRtnDoc by the time the reader is
            // closed.
            loXmlDoc2.Close();
            return loRtnDoc;
        }
        private void InitData()
        {
            XmlDocument loXmlNetworkDoc = getNetworkXml();
            XmlNode loChildNode;
            // Each NetworkType element yields one modNetworkType built from its child elements;
            // unknown child names and non-element nodes such as comments or whitespace are
            // ignored.
            var lnChildren = loXmlNetworkDoc.GetElementsByTagName("NetworkType");
            modNetworkType loNetInfo;
            double dblMaxBW = default;
            foreach (XmlNode lnNetInfo in lnChildren)
            {
                XmlNodeList lnNetChildren = lnNetInfo.ChildNodes;
                loNetInfo = new modNetworkType();
                foreach (XmlNode loChildNode_loopVariable in lnNetChildren)
                {
                    loChildNode = loChildNode_loopVariable;
                    if (loChildNode.NodeType == XmlNodeType.Element)
                    {
                        switch (loChildNode.Name ?? "")
                        {
                            case "NetworkName":
                                {
                                    loNetInfo.NetworkName = loChildNode.InnerText;
                                    break;
                                }

                            case "MaxBandwidth":
                                {
                                    dblMaxBW = 0d;
                                    // Parsing with fmtEnUs means "1,000.5" reads as 1000.5
                                    // whatever the user's culture; when parsing fails,
                                    // MaxBandwidth is left unassigned.
                                    if (double.TryParse(loChildNode.InnerText, 
                                        NumberStyles.AllowLeadingWhite 
                                        | NumberStyles.AllowTrailingWhite 
                                        | NumberStyles.AllowLeadingSign 
                                        | NumberStyles.AllowDecimalPoint 
                                        | NumberStyles.AllowThousands 
                                        | NumberStyles.AllowExponent, 
                                        fmtEnUs, out dblMaxBW))
                                        loNetInfo.MaxBandwidth = dblMaxBW;
                                    break;
                                }

                            case "Description":
                                {
                                    loNetInfo.Description = loChildNode.InnerText;
                                    break;
                                }
                        }
                    }
                }
                // Operators.CompareString treats null as an empty string, so an entry without a
                // NetworkName is left out of both lists. Both lists receive entries in the same
                // order, which lets the lookup combo's index select the matching detailed item.
                if (Operators.CompareString(loNetInfo.NetworkName, "", false) != 0)
                {
                    // This detailed string is the format the bandwidth handlers later split on its
                    // ", Mbps: " and ", Description: " markers.
                    cbDefinedBandwidth.Items.Add(loNetInfo.NetworkName + ", Mbps: " + Conversions.ToString(loNetInfo.MaxBandwidth) + ", Description: " + loNetInfo.Description);
                    cbDefinedBandwidthLookUp.Items.Add(loNetInfo.NetworkName + ", " + Conversions.ToString(loNetInfo.MaxBandwidth) + " Mbps");
                }
            }

            // Index 5 is the default preset, so the XML must yield at least six named entries or
            // setting SelectedIndex throws ArgumentOutOfRangeException.
            cbDefinedBandwidth.SelectedIndex = 5;
            cbDefinedBandwidthLookUp.SelectedIndex = cbDefinedBandwidth.SelectedIndex;
        }
        private void Recalculate()
        {
            double dblRTT;
            double dblWindowSize = default;
            double dblBandwidthLatencyCapability;
            double dblMathisThroughputCapability = default;
            double calculatedLatencyPacketLoss;
            double calculationSeconds;
            double dblTransferSizeBytes = default;
            double calculatedLatencyCapability;
            // Does nothing until LoadForm sets AllowRecalculate.
            if (AllowRecalculate)
            {
                this.Refresh();
                // Mbps to KBps: 100 Mbps × 1,000,000 / 8 / 1000 = 12,500 KBps, then 12.5 MBps; at
                // 80% available bandwidth the effective rates are 10,000 KBps and 10 MBps.
                nudConvertedKBps.Value = decimal.Divide(decimal.Divide(decimal.Multiply(nudStartingBandwidthMbps.Value, 1000000m), 8m), 1000m);
                nudConvertedMBps.Value = decimal.Divide(nudConvertedKBps.Value, 1000m);
                nudEffectiveKBps.Value = decimal.Multiply(nudConvertedKBps.Value, decimal.Divide(nudAvailableBandwidthPercent.Value, 100m));
                nudEffectiveMBps.Value = decimal.Divide(nudEffectiveKBps.Value, 1000m);

                // The custom option enables and reads the byte box; each preset option then
                // overwrites dblWindowSize with its fixed byte count, and if no option is checked
                // the window stays 0.
                if (rbWindowSizeCustom.Checked == true)
                {
                    nudWindowSizeBytes.Enabled = true;
                    dblWindowSize = Convert.ToDouble(nudWindowSizeBytes.Value);
                }
                else
                {
                    nudWindowSizeBytes.Enabled = false;
                }
                if (rbWindowSize2MB.Checked == true)
                    dblWindowSize = 1994752;
                if (rbWindowSize7MB.Checked == true)
                    dblWindowSize = 6981632;
                if (rbWindowSize14MB.Checked == true)
                    dblWindowSize = 13963264;
                // Writes the chosen window back so the disabled box shows the preset in use.
                nudWindowSizeBytes.Value = (decimal)dblWindowSize;
                dblRTT = Convert.ToDouble(nudNetworkLatencymsec.Value);
                double dblPacketLossPct = Convert.ToDouble(nudPacketLossPercent.Value);
                //Latency Throughput Capability
                dblBandwidthLatencyCapability = dblWindowSize * 8.0d / (dblRTT / 1000.0d) / 8.0d / 1000.0d / 1000.0d;
                // The latency limit is window bytes per round trip in MB/s: a 1,000,000-byte
                // window at 50 ms gives 1,000,000 / 0.05 / 1,000,000 = 20 MBps. A zero latency
                // gives infinity or NaN, which the guard skips, so nudLatencyMBps keeps its last
                // value.
                if (!Double.IsNaN(dblBandwidthLatencyCapability) & !Double.IsInfinity(dblBandwidthLatencyCapability)) nudLatencyMBps.Value = (decimal)dblBandwidthLatencyCapability;

                //Latency Throughput Capability with Packetloss (Mathis calculation)
                Double mathisMultiplier = 1000;
                // The Mathis terms take the loss as a percent; for 1% loss at 50 ms this term is
                // 50 × √(4/300) ≈ 5.774, the capped term is Min of 1 and 3 × √(6/800) ≈ 0.260, and
                // the last factor is 1 + 32 × 0.01 × 0.01 = 1.0032.
                Double mathisSqrt1 = dblRTT * Math.Sqrt((4.0d * dblPacketLossPct) / 300.0d);
                Double mathisSqrt2Multiplier = 1.0d / 2.0d;
                Double mathisSqrt2 = Conversions.ToDouble(Min(1, 3d * Math.Sqrt((6.0d * dblPacketLossPct) / 800.0d)));
                Double mathisSqrt2Add100 = 1.0d + 32.0d * dblPacketLossPct / 100.0d * dblPacketLossPct / 100.0d;

                // With 0% packet loss both terms of the denominator are zero, so the result is
                // infinity. The guard below then sets nudLatencyPacketLossMBps to the latency
                // capability, so packet loss adds no further limit.
                dblMathisThroughputCapability = mathisMultiplier / (mathisSqrt1 + mathisSqrt2Multiplier * mathisSqrt2 * dblPacketLossPct / 100 * mathisSqrt2Add100) * 1500 / 1024 / 1000;
                // Continuing the 1% / 50 ms example, the denominator is about 5.774 + 0.5 × 0.260
                // × 0.01 × 1.0032 ≈ 5.775, so 1000 / 5.775 × 1500 / 1024 / 1000 ≈ 0.254 MBps.
                if (!Double.IsNaN(dblMathisThroughputCapability) & !Double.IsInfinity(dblMathisThroughputCapability))
                    nudLatencyPacketLossMBps.Value = (decimal)dblMathisThroughputCapability;
                else
                    nudLatencyPacketLossMBps.Value = nudLatencyMBps.Value;

                //Network transfer Time Calculation for both Latency Throughput Capability and Latency/PacketLoss Throughput Capability
                calculationSeconds = Convert.ToDouble(nudNetTransferSize.Value);
                // calculationSeconds briefly holds the entered size, and the unit choice scales it
                // to megabytes, so 2 GB becomes 2048 and 1 TB becomes 1,048,576; if no unit
                // matches, the size stays 0.
                object NetTransferUOM = cbDataSetSizeUnitOfMeasure.SelectedItem;
                if (Operators.ConditionalCompareObjectEqual(NetTransferUOM, "MB", false))
                {
                    dblTransferSizeBytes = calculationSeconds;
                }
                else if (Operators.ConditionalCompareObjectEqual(NetTransferUOM, "GB", false))
                {
                    dblTransferSizeBytes = calculationSeconds * 1024;
                }
                else if (Operators.ConditionalCompareObjectEqual(NetTransferUOM, "TB", false))
                {
                    dblTransferSizeBytes = calculationSeconds * 1048576;
                }
                //Latency Throughput Capability
                calculatedLatencyCapability = Convert.ToDouble(Min(nudEffectiveMBps.Value, nudLatencyMBps.Value));
                // The ignoring-loss rate is Min of the effective bandwidth and the latency limit;
                // the KBps gauge shows that MBps value × 1000.
                gcThroughputIgnoringPacketlossMBps.NumericIndicators["Indicator1"].Value = calculatedLatencyCapability;
                gcThroughputIgnoringPacketlossKBps.NumericIndicators["Indicator1"].Value = calculatedLatencyCapability * 1000d;
                // Dividing megabytes by MB/s gives seconds, e.g. 2048 MB at 10 MBps is 204.8 s.
                calculationSeconds = dblTransferSizeBytes / calculatedLatencyCapability;    //In MBps
                lblNetTransferTimeIgnoringPacketlossSeconds.Text = "Ignoring Packet Loss";
                // N2 formats with two decimals and the current culture's separators.
                lblNetTransferTimeIgnoringPacketlossSeconds2.Text = string.Format("{0:N2} sec", calculationSeconds);
                double remainder = 0;
                long timeComponent = 0;
                // Splits the total into days, hours, minutes and seconds, each stage flooring and
                // subtracting whole units. For example, 90,061 s gives 1 day and leaves 3,661 s,
                // then 1 hour leaving 61 s, then 1 minute and 1 s. Totals between 85,399 and
                // 86,400 s pass the day test but floor to 0 days.
                if (calculationSeconds > 85399)
                {
                    //get number of days by rounding of whole sum of dividing with associated value according to time component
                    timeComponent = (long)Math.Round(Math.Floor(calculationSeconds / 86400.0d));

                    remainder = timeComponent * 86400.0d;
                    calculationSeconds = calculationSeconds - remainder;
                }
                else
                {
                    timeComponent = 0;
                }

                gcTimeIgnoringPacketlossDays.NumericIndicators["Indicator1"].Value = timeComponent;
                if (calculationSeconds > 3599)
                {
                    //get number of hours by rounding of whole sum of dividing with associated value according to time component
                    timeComponent = (long)Math.Round(Math.Floor(calculationSeconds / 3600.0d));

                    remainder = timeComponent * 3600.0d;
                    calculationSeconds = calculationSeconds - remainder;
                }
                else
                {
                    timeComponent = 0;
                }
                gcTimeIgnoringPacketlossHours.NumericIndicators["Indicator1"].Value = timeComponent;
                if (calculationSeconds > 59)
                {
                    //get number of minutes by rounding of whole sum of dividing with associated value according to time component
                    timeComponent = (long)Math.Round(Math.Floor(calculationSeconds / 60.0d));

                    remainder = timeComponent * 60;
                    calculationSeconds = calculationSeconds - remainder;
                }
                else
                {
                    timeComponent = 0;
                }
                gcTimeIgnoringPacketlossMinutes.NumericIndicators["Indicator1"].Value = timeComponent;
                // The seconds gauge gets the fractional remainder, e.g. 204.8 s shows 3 minutes
                // and 24.8 s.
                gcTimeIgnoringPacketlossSeconds.NumericIndicators["Indicator1"].Value = calculationSeconds;

                //Latency Throughput Capability with Packetloss
                calculatedLatencyPacketLoss = Convert.ToDouble(Min(nudEffectiveMBps.Value, nudLatencyMBps.Value, nudLatencyPacketLossMBps.Value));
                // With packet loss the rate is Min of all three limits; the same three-way Min is
                // evaluated again for each gauge, and the KBps gauge gets it × 1000.
                gcThroughputWithPacketlossMBps.NumericIndicators["Indicator1"].Value = Convert.ToDouble(Min(nudEffectiveMBps.Value, nudLatencyMBps.Value, nudLatencyPacketLossMBps.Value));
                gcThroughputWithPacketlossKBps.NumericIndicators["Indicator1"].Value = Conversions.ToDouble(Operators.MultiplyObject(Min(nudEffectiveMBps.Value, nudLatencyMBps.Value, nudLatencyPacketLossMBps.Value), 1000));
                // The same days/hours/minutes/seconds split as above follows for the with-loss
                // time.
                calculationSeconds = dblTransferSizeBytes / calculatedLatencyPacketLoss;  //In MBps
                lblNetTransferTimeWithPacketlossSeconds.Text = "With Latency and Packet Loss";
                lblNetTransferTimeWithPacketlossSeconds2.Text = string.Format("{0:N2} sec", calculationSeconds);
                remainder = 0;
                timeComponent = 0;
                if (calculationSeconds > 85399)
                {
                    //get number of days by rounding of whole sum of dividing with associated value according to time component
                    timeComponent = (long)Math.Round(Math.Floor(calculationSeconds / 86400.0d));

                    remainder = timeComponent * 86400.0d;
                    calculationSeconds = calculationSeconds - remainder;
                }
                else
                {
                    timeComponent = 0;
                }
                gcTimeWithPacketlossDays.NumericIndicators["Indicator1"].Value = timeComponent;
                if (calculationSeconds > 3599)
                {
                    //get number of hours by rounding of whole sum of dividing with associated value according to time component
                    timeComponent = (long)Math.Round(Math.Floor(calculationSeconds / 3600.0d));

                    remainder = timeComponent * 3600.0d;
                    calculationSeconds = calculationSeconds - remainder;
                }
                else
                {
                    timeComponent = 0;
                }
                gcTimeWithPacketlossHours.NumericIndicators["Indicator1"].Value = timeComponent;
                if (calculationSeconds > 59)
                {
                    //get number of minutes by rounding of whole sum of dividing with associated value according to time component
                    timeComponent = (long)Math.Round(Math.Floor(calculationSeconds / 60.0d));

                    remainder = timeComponent * 60.0d;
                    calculationSeconds = calculationSeconds - remainder;
                }
                else
                {
                    timeComponent = 0;
                }
                gcTimeWithPacketlossMinutes.NumericIndicators["Indicator1"].Value = timeComponent;
                gcTimeWithPacketlossSeconds.NumericIndicators["Indicator1"].Value = calculationSeconds;
                // Repaints so the updated gauges and labels show at once.
                this.Refresh();
            }
        }

        private void cbPredefinedBandwidth_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            modifiedByUser = true;
            double dblBW;
            string str = Conversions.ToString(cbDefinedBandwidth.SelectedItem);
            // Same parsing as rbPredefinedBandwidth_CheckedChanged, except that both markers are
            // searched for from character 4 on, and it runs regardless of the radio state or
            // initComplete.
            int i = Strings.InStr(4, str, ", Description: ", CompareMethod.Text);
            if (i > 0)
            {
                ((TextBox)tbBandwidthTypeDescription).Text = Strings.Mid(str, i + 15);
            }
            str = Strings.Left(str, i - 1);
            i = Strings.InStr(4, str, ", Mbps: ", CompareMethod.Text);
            if (i > 0)
            {
                dblBW = Conversions.ToDouble(Strings.Mid(str, i + 8));
                nudStartingBandwidthMbps.Value = (decimal)dblBW;
            }
        }



        private void nudDailyRateOfChangePercent_ValueChanged(System.Object sender, System.EventArgs e)
        {
            // A positive daily change rate enables the hours-per-day box; zero disables it and
            // resets it to 0. This handler neither marks the form modified nor recalculates.
            if (nudDailyRateOfChangePercent.Value > Decimal.Zero)
            {
                nudChangeRatePerDayHrPerDay.Enabled = true;
            }
            else
            {
                nudChangeRatePerDayHrPerDay.Enabled = false;
                nudChangeRatePerDayHrPerDay.Value = decimal.Zero;
            }
        }

        private void nudBandwidthMbPerSec_ValueChanged(System.Object sender, System.EventArgs e)
        {
            // Marks the form changed and reruns every output; Recalculate skips the work while
            // AllowRecalculate is false.
            modifiedByUser = true;
            Recalculate();
        }

        private void nudTransferSizeBytes_ValueChanged(System.Object sender, System.EventArgs e)
        {
        }

        private void cbPredefinedBandwidthLookUp_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            modifiedByUser = true;
            // The indexes match because InitData fills both combos in the same order, so this
            // selects the detailed item for the same preset.
            cbDefinedBandwidth.SelectedIndex = cbDefinedBandwidthLookUp.SelectedIndex;
            this.Refresh();
        }

        private void tbBandwidthTypeDescription_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Swallowing every key keeps the description box from being edited by typing; only the
            // handlers above set its text.
            e.Handled = true;
            e.SuppressKeyPress = true;
        }
        private void clPreviousStep_Click(System.Object sender, System.EventArgs e)
        {
            // Steps stop at 1; the step being left is saved in SnapCalcWizardPreviousStep before
            // UpdateCapacityWizardScreen redraws the wizard for the new step.
            if (SnapCalcWizardStep > 1)
            {
                SnapCalcWizardPreviousStep = SnapCalcWizardStep;
                SnapCalcWizardStep = SnapCalcWizardStep - 1;
                UpdateCapacityWizardScreen();
            }
        }

        private void clNextStep_Click(System.Object sender, System.EventArgs e)
        {
            // Steps stop at 6, the last step; LoadForm hides the tab headers with ShowTabs set to
            // false, and these buttons move between the steps.
            if (SnapCalcWizardStep < 6)
            {
                SnapCalcWizardPreviousStep = SnapCalcWizardStep;
                SnapCalcWizardStep = SnapCalcWizardStep + 1;
                UpdateCapacityWizardScreen();
            }
        }
    }
}
