/*
 * Holds the wizard control's state fields, its control references and its teardown, and adds three
 * small helpers used elsewhere in the class. Dispose releases the designer's component container
 * before handing off to the base control. Min picks the least of loosely typed values using Visual
 * Basic's runtime comparison, so boxed integers, doubles and decimals can be mixed in one call.
 * ArrowHead turns a line end and a direction into a three-point triangle, and LineSegment records
 * the two ends it is given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Dundas.Gauges.WinControl;
using Syncfusion.Windows.Forms.Tools;
using Microsoft.VisualBasic.CompilerServices;
using com.galdalor.pelnevan.synergy.pluginAPI;
using com.galdalor.pelnevan.synergy.plugins.common;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Plugin.Interfaces;

namespace com.galdalor.pelnevan.synergy.plugins.SnapCalcWizard
{
    /// <summary>
    /// The fields of the wizard: its state, the controls behind the property wrappers of the
    /// other pieces, and the designer's component container.
    /// </summary>
    public partial class frmSnapCalcWizard : UserControl
    {
        private const string strDefaultLocale = "en-US";

        /// <summary>
        /// Dispose checks this container for null before disposing it, so the control tears down
        /// cleanly when it was never created.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Set by any edit or step change; CopyToMyPortfolio saves only when it is set.
        /// </summary>
        private bool modifiedByUser;
        private bool initComplete;
        private bool AllowRecalculate;
        private bool bDisableUpdateSpecs;
        private MyPortfolioDataRootNode mpOriginalData;
        private IPlugin myPlugin;
        private MyPortfolioDataRootNode myMPSource;
        private IPluginContext Owner;
        private ScenarioModel scenarioModel;
        private CultureInfo cultureEnUS;
        private NumberFormatInfo fmtEnUs;
        private DateTimeFormatInfo fmtDateEnUs;
        private int SnapCalcWizardStep;
        private int SnapCalcWizardPreviousStep;
        /// <summary>
        /// Never filled: the network look-up list shows the texts InitData adds to its items.
        /// </summary>
        private List<modNetworkType> NetworkList;

        private System.Windows.Forms.ComboBox _cbDataSetSizeUnitOfMeasure;
        private ComboBox _cbDefinedBandwidth;
        private ComboBox _cbDefinedBandwidthLookUp;
        private System.Windows.Forms.ComboBox _cbReplicationTechnologyOperatingSystem;
        private Button _clCapacityDown;
        private Button _clCapacityUp;
        private Button _clCopyToMyPortfolio;
        private Button _clNextStep;
        private Button _clNothingDiscardResults;
        private Button _clPreviousStep;
        private Button _clStep1NextStep;
        private FlowLayoutPanel _FlowLayoutPanel1;
        private GroupBox _gbStep1;
        private GroupBox _gbStep3;
        private System.Windows.Forms.GroupBox _gbStep4;
        private System.Windows.Forms.GroupBox _gbStep5;
        private GroupBox _gbStep6;
        private GroupBox _gbStep7;
        private GaugeContainer _gcCapacity;
        private GaugeContainer _gcLinearCapacity;
        private GaugeContainer _gcThroughputIgnoringPacketlossKBps;
        private GaugeContainer _gcThroughputWithPacketlossKBps;
        private GaugeContainer _gcTimeIgnoringPacketlossDays;
        private GaugeContainer _gcTimeIgnoringPacketlossHours;
        private GaugeContainer _gcTimeIgnoringPacketlossMinutes;
        private GaugeContainer _gcTimeIgnoringPacketlossSeconds;
        private GaugeContainer _gcTimeWithPacketlossDays;
        private GaugeContainer _gcTimeWithPacketlossHours;
        private GaugeContainer _gcTimeWithPacketlossSeconds;
        private GroupBox _GroupBox11;
        private GroupBox _GroupBox7;
        private GroupBox _GroupBox9;
        private Label _Label10;
        private Label _Label11;
        private Label _Label14;
        private Label _Label19;
        private Label _Label26;
        private Label _Label28;
        private Label _Label29;
        private Label _Label31;
        private Label _Label35;
        private Label _Label39;
        private Label _Label4;
        private Label _Label5;
        private Label _Label52;
        private Label _Label53;
        private Label _Label54;
        private Label _Label56;
        private Label _Label57;
        private Label _Label58;
        private Label _Label59;
        private Label _Label6;
        private Label _Label60;
        private Label _Label61;
        private Label _Label62;
        private Label _Label63;
        private Label _Label64;
        private Label _Label65;
        private Label _Label66;
        private Label _Label67;
        private Label _Label69;
        private Label _Label7;
        private Label _Label70;
        private Label _Label71;
        private Label _Label72;
        private Label _Label74;
        private Label _Label76;
        private Label _Label77;
        private Label _Label80;
        private Label _Label82;
        private Label _Label83;
        private Label _Label87;
        private Label _Label9;
        private Label _lblCapacityWizardStep;
        private Label _lblDataSetSize;
        private Label _lblNetCalculation;
        private Label _lblNetCalculation2;
        private Label _lblNetTransferTimeIgnoringPacketlossSeconds;
        private Label _lblNetTransferTimeIgnoringPacketlossSeconds2;
        private Label _lblNetTransferTimeWithPacketlossSeconds;
        private Label _lblNetTransferTimeWithPacketlossSeconds2;
        private Label _lblNetworkLatency;
        private Label _lblNetworkQualitySelected;
        private Label _lblNetworkType;
        private Label _lblNetworkTypeSelected;
        private Label _lblStartingBandwidthUnits;
        private Label _lblStep7;
        private Label _lblTransferSize;
        private Label _lblTransferSizeSelected;
        private Label _lblTransferSizeUnitOfMeasure;
        private Label _lblTransferTimeDays;
        private Label _lblWindowSizeBytes;
        private System.Windows.Forms.NumericUpDown _nudAvailableBandwidthPercent;
        private NumericUpDown _nudChangeRatePerDayHrPerDay;
        private NumericUpDown _nudDailyRateOfChangePercent;
        private NumericUpDown _nudDatasetSize;
        private System.Windows.Forms.NumericUpDown _nudEffectiveMBps;
        private NumericUpDown _nudNetTransferSize;
        private System.Windows.Forms.NumericUpDown _nudNetworkLatencymsec;
        private System.Windows.Forms.NumericUpDown _nudPacketLossPercent;
        private NumericUpDown _nudReplicationFreqMin;
        private NumericUpDown _nudStartingBandwidthMbps;
        private System.Windows.Forms.NumericUpDown _nudWindowSizeBytes;
        private PictureBox _pbMagicWand;
        private PictureBox _pbNetCalculationCheckMark;
        private PictureBox _pbNetworkQualitySelectedCheckMark;
        private PictureBox _pbNetworkTypeSelectedCheckMark;
        private PictureBox _pbStep1Help1;
        private PictureBox _pbStep2Help1;
        private PictureBox _pbTransferSizeSelectedCheckMark;
        private PictureBox _PictureBox1;
        private PictureBox _PictureBox11;
        private RadioButton _rbCustomBandwidthType;
        private RadioButton _rbDefinedBandwidthType;
        private RadioButton _rbModeAdvanced;
        private RadioButton _rbModeBasic;
        private System.Windows.Forms.RadioButton _rbReplicationTechnologyQtreeSnapMirror;
        private System.Windows.Forms.RadioButton _rbReplicationTechnologySnapVault;
        private System.Windows.Forms.RadioButton _rbReplicationTechnologyVolumeSnapMirror;
        private System.Windows.Forms.RadioButton _rbWindowSize14MB;
        private System.Windows.Forms.RadioButton _rbWindowSize2MB;
        private System.Windows.Forms.RadioButton _rbWindowSize7MB;
        private System.Windows.Forms.RadioButton _rbWindowSizeCustom;
        private Syncfusion.Windows.Forms.Tools.TabPageAdv _Results;
        private TabControlEx _TabControlWizard;
        private TabPage _TabPage1;
        private TabPage _TabPage2;
        private TabPage _TabPage3;
        private TabPage _TabPage4;
        private TabPage _TabPage5;
        private TabPage _TabPage6;
        private TabPage _TabPage7;
        private TextBoxExt _tbBandwidthTypeDescription;
        private ToolTip _ToolTip1;

        /// <summary>
        /// Under Just My Code the debugger steps over this method instead of stopping inside it.
        /// </summary>
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // The finally block makes base.Dispose run even if disposing the container throws, so
            // the control's own handle and children are still released.
            try
            {
                // When disposing is false the call comes from the finalizer, and other managed
                // objects such as the container must not be touched then.
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// The least of the values, compared as Visual Basic compares numbers of mixed types.
        /// </summary>
        private static object Min(params object[] values)
        {
            // The first value seeds the result, so an empty argument list throws
            // IndexOutOfRangeException rather than returning null.
            object least = values[0];
            // The loop starts at index 1 because index 0 is already the seed, and it replaces the
            // current least only on a strictly smaller value, so on a tie the earlier value wins.
            // Example: Min(5, 3, 3.0) keeps the integer 3 found at index 1.
            for (int i = 1; i < values.Length; i++)
            {
                // The false argument asks for binary string comparison, and numbers of different
                // types are widened before comparing. Example: Min(4, 2.5m, 3.0) compares 2.5 as
                // less than 4 and less than 3.0, so it returns the decimal.
                if (Operators.ConditionalCompareObjectLess(values[i], least, false))
                    least = values[i];
            }
            // The winning argument is returned as it was passed, still boxed in its own type, so
            // callers must convert it themselves.
            return least;
        }

        public partial class ArrowHead
        {
            /// <summary>
            /// A head whose base stands on the given line end and whose tip points ArrowHeadWidth
            /// further on, left or right.
            /// </summary>
            public ArrowHead(Point lineEnd, bool pointingLeft)
            {
                // The direction is stored before any points are built, because the tip's X
                // position depends on it.
                IsPointingLeft = pointingLeft;
                // The tip lies on the line's own Y and sits ArrowHeadWidth pixels beyond the end.
                // Example: with lineEnd (100, 50), a width of 10 and pointingLeft true, the tip is
                // (90, 50); pointing right gives (110, 50).
                TipPoint = new Point(pointingLeft ? lineEnd.X - ArrowHeadWidth : lineEnd.X + ArrowHeadWidth, lineEnd.Y);
                // The tip comes first, then the upper and lower corners of the base, both on the
                // line end's X. Halving uses integer division, so an odd height loses a pixel: a
                // height of 9 gives corners at Y − 4 and Y + 4, an 8-pixel base.
                Points = new Point[]
                {
                    TipPoint,
                    new Point(lineEnd.X, lineEnd.Y - ArrowHeadHeight / 2),
                    new Point(lineEnd.X, lineEnd.Y + ArrowHeadHeight / 2)
                };
            }
        }

        public partial class LineSegment
        {
            /// <summary>
            /// The ends are kept exactly as given, in the order passed; nothing here requires start
            /// to lie left of or above end.
            /// </summary>
            public LineSegment(Point start, Point end)
            {
                LineStart = start;
                LineEnd = end;
            }
        }
    }
}
