/*
 * Creates the wizard's controls and gauges, then continues setup in InitializeComponentPart2,
 * Part3 and Part4, in that order.
 */
namespace com.galdalor.pelnevan.synergy.plugins.SnapCalcWizard {
	public partial class frmSnapCalcWizard : System.Windows.Forms.UserControl
	{
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSnapCalcWizard));
			Dundas.Gauges.WinControl.LinearGauge LinearGauge3 = new Dundas.Gauges.WinControl.LinearGauge();
			Dundas.Gauges.WinControl.LinearPointer LinearOrQuadraticPointer3 = new Dundas.Gauges.WinControl.LinearPointer();
			Dundas.Gauges.WinControl.LinearScale Scale2 = new Dundas.Gauges.WinControl.LinearScale();
			Dundas.Gauges.WinControl.InputValue InputValue3 = new Dundas.Gauges.WinControl.InputValue();
			Dundas.Gauges.WinControl.NumericIndicator NumericIndicator1 = new Dundas.Gauges.WinControl.NumericIndicator();
			Dundas.Gauges.WinControl.InputValue InputValue4 = new Dundas.Gauges.WinControl.InputValue();
			ToolTip1 = new System.Windows.Forms.ToolTip(components);
			lblCapacityWizardStep = new System.Windows.Forms.Label();
			GroupBox7 = new System.Windows.Forms.GroupBox();
			lblNetCalculation2 = new System.Windows.Forms.Label();
			lblNetTransferTimeWithPacketlossSeconds2 = new System.Windows.Forms.Label();
			lblNetTransferTimeWithPacketlossSeconds = new System.Windows.Forms.Label();
			lblNetTransferTimeIgnoringPacketlossSeconds2 = new System.Windows.Forms.Label();
			lblOperatingSystem = new System.Windows.Forms.Label();
			lblSnapMirrorOrSnapVault = new System.Windows.Forms.Label();
			lblReplicationTechnologySelected = new System.Windows.Forms.Label();
			pbTechnologySelectedCheckMark = new System.Windows.Forms.PictureBox();
			lblAvailableBandwidthPercent = new System.Windows.Forms.Label();
			lblPacketLoss = new System.Windows.Forms.Label();
			lblNetTransferTimeIgnoringPacketlossSeconds = new System.Windows.Forms.Label();
			lblNetCalculation = new System.Windows.Forms.Label();
			lblTransferSize = new System.Windows.Forms.Label();
			lblNetworkLatency = new System.Windows.Forms.Label();
			lblDataSetSize = new System.Windows.Forms.Label();
			lblTransferSizeSelected = new System.Windows.Forms.Label();
			lblWindowSizeBytes = new System.Windows.Forms.Label();
			lblNetworkQualitySelected = new System.Windows.Forms.Label();
			lblNetworkType = new System.Windows.Forms.Label();
			lblNetworkTypeSelected = new System.Windows.Forms.Label();
			pbNetCalculationCheckMark = new System.Windows.Forms.PictureBox();
			pbNetworkTypeSelectedCheckMark = new System.Windows.Forms.PictureBox();
			pbTransferSizeSelectedCheckMark = new System.Windows.Forms.PictureBox();
			pbNetworkQualitySelectedCheckMark = new System.Windows.Forms.PictureBox();
			Label56 = new System.Windows.Forms.Label();
			GroupBox9 = new System.Windows.Forms.GroupBox();
			clPreviousStep = new System.Windows.Forms.Button();
			clNextStep = new System.Windows.Forms.Button();
			Label63 = new System.Windows.Forms.Label();
			Label64 = new System.Windows.Forms.Label();
			Label65 = new System.Windows.Forms.Label();
			Label66 = new System.Windows.Forms.Label();
			gcLinearCapacity = new Dundas.Gauges.WinControl.GaugeContainer();
			gcCapacity = new Dundas.Gauges.WinControl.GaugeContainer();
			pbStep2Help1 = new System.Windows.Forms.PictureBox();
			clCapacityDown = new System.Windows.Forms.Button();
			clCapacityUp = new System.Windows.Forms.Button();
			TabControlWizard = new com.galdalor.pelnevan.synergy.plugins.common.TabControlEx();
			TabPage1 = new System.Windows.Forms.TabPage();
			gbStep1 = new System.Windows.Forms.GroupBox();
			rbModeBasic = new System.Windows.Forms.RadioButton();
			rbModeAdvanced = new System.Windows.Forms.RadioButton();
			Label83 = new System.Windows.Forms.Label();
			Label82 = new System.Windows.Forms.Label();
			FlowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			Label57 = new System.Windows.Forms.Label();
			pbStep1Help1 = new System.Windows.Forms.PictureBox();
			Label58 = new System.Windows.Forms.Label();
			clStep1NextStep = new System.Windows.Forms.Button();
			Label59 = new System.Windows.Forms.Label();
			Label60 = new System.Windows.Forms.Label();
			pbMagicWand = new System.Windows.Forms.PictureBox();
			Label61 = new System.Windows.Forms.Label();
			Label62 = new System.Windows.Forms.Label();
			TabPage2 = new System.Windows.Forms.TabPage();
			gbStep2 = new System.Windows.Forms.GroupBox();
			PictureBox10 = new System.Windows.Forms.PictureBox();
			PictureBox5 = new System.Windows.Forms.PictureBox();
			rbReplicationTechnologyQtreeSnapMirror = new System.Windows.Forms.RadioButton();
			Label81 = new System.Windows.Forms.Label();
			Label85 = new System.Windows.Forms.Label();
			cbReplicationTechnologyOperatingSystem = new System.Windows.Forms.ComboBox();
			rbReplicationTechnologyVolumeSnapMirror = new System.Windows.Forms.RadioButton();
			rbReplicationTechnologySnapVault = new System.Windows.Forms.RadioButton();
			Label89 = new System.Windows.Forms.Label();
			Label90 = new System.Windows.Forms.Label();
			TabPage3 = new System.Windows.Forms.TabPage();
			gbStep3 = new System.Windows.Forms.GroupBox();
			PictureBox8 = new System.Windows.Forms.PictureBox();
			PictureBox7 = new System.Windows.Forms.PictureBox();
			Label26 = new System.Windows.Forms.Label();
			tbBandwidthTypeDescription = new Syncfusion.Windows.Forms.Tools.TextBoxExt();
			Label22 = new System.Windows.Forms.Label();
			nudConvertedMBps = new System.Windows.Forms.NumericUpDown();
			Label15 = new System.Windows.Forms.Label();
			nudConvertedKBps = new System.Windows.Forms.NumericUpDown();
			Label17 = new System.Windows.Forms.Label();
			Label67 = new System.Windows.Forms.Label();
			cbDefinedBandwidthLookUp = new System.Windows.Forms.ComboBox();
			Label14 = new System.Windows.Forms.Label();
			cbDefinedBandwidth = new System.Windows.Forms.ComboBox();
			rbDefinedBandwidthType = new System.Windows.Forms.RadioButton();
			rbCustomBandwidthType = new System.Windows.Forms.RadioButton();
			nudStartingBandwidthMbps = new System.Windows.Forms.NumericUpDown();
			lblStartingBandwidthUnits = new System.Windows.Forms.Label();
			Label69 = new System.Windows.Forms.Label();
			Label70 = new System.Windows.Forms.Label();
			TabPage4 = new System.Windows.Forms.TabPage();
			gbStep4 = new System.Windows.Forms.GroupBox();
			PictureBox11 = new System.Windows.Forms.PictureBox();
			Label46 = new System.Windows.Forms.Label();
			pbFinalThroughput = new System.Windows.Forms.PictureBox();
			pbWindowSize = new System.Windows.Forms.PictureBox();
			PictureBox2 = new System.Windows.Forms.PictureBox();
			Label3 = new System.Windows.Forms.Label();
			Label40 = new System.Windows.Forms.Label();
			Label36 = new System.Windows.Forms.Label();
			nudLatencyPacketLossMBps = new System.Windows.Forms.NumericUpDown();
			Label24 = new System.Windows.Forms.Label();
			Label43 = new System.Windows.Forms.Label();
			nudPacketLossPercent = new System.Windows.Forms.NumericUpDown();
			Label25 = new System.Windows.Forms.Label();
			Label34 = new System.Windows.Forms.Label();
			rbWindowSize2MB = new System.Windows.Forms.RadioButton();
			rbWindowSize14MB = new System.Windows.Forms.RadioButton();
			rbWindowSize7MB = new System.Windows.Forms.RadioButton();
			rbWindowSizeCustom = new System.Windows.Forms.RadioButton();
			nudLatencyMBps = new System.Windows.Forms.NumericUpDown();
			Label42 = new System.Windows.Forms.Label();
			Label20 = new System.Windows.Forms.Label();
			Label18 = new System.Windows.Forms.Label();
			nudNetworkLatencymsec = new System.Windows.Forms.NumericUpDown();
			Label21 = new System.Windows.Forms.Label();
			Label27 = new System.Windows.Forms.Label();
			nudWindowSizeBytes = new System.Windows.Forms.NumericUpDown();
			Label23 = new System.Windows.Forms.Label();
			nudAvailableBandwidthPercent = new System.Windows.Forms.NumericUpDown();
			nudEffectiveMBps = new System.Windows.Forms.NumericUpDown();
			Label8 = new System.Windows.Forms.Label();
			Label38 = new System.Windows.Forms.Label();
			Label37 = new System.Windows.Forms.Label();
			nudEffectiveKBps = new System.Windows.Forms.NumericUpDown();
			Label41 = new System.Windows.Forms.Label();
			Label78 = new System.Windows.Forms.Label();
			Label79 = new System.Windows.Forms.Label();
			TabPage5 = new System.Windows.Forms.TabPage();
			gbStep5 = new System.Windows.Forms.GroupBox();
			PictureBox9 = new System.Windows.Forms.PictureBox();
			pbTransferSize = new System.Windows.Forms.PictureBox();
			cbDataSetSizeUnitOfMeasure = new System.Windows.Forms.ComboBox();
			Label2 = new System.Windows.Forms.Label();
			nudNetTransferSize = new System.Windows.Forms.NumericUpDown();
			Label68 = new System.Windows.Forms.Label();
			Label19 = new System.Windows.Forms.Label();
			lblTransferSizeUnitOfMeasure = new System.Windows.Forms.Label();
			nudChangeRatePerDayHrPerDay = new System.Windows.Forms.NumericUpDown();
			Label73 = new System.Windows.Forms.Label();
			nudReplicationFreqMin = new System.Windows.Forms.NumericUpDown();
			Label4 = new System.Windows.Forms.Label();
			nudDatasetSize = new System.Windows.Forms.NumericUpDown();
			Label7 = new System.Windows.Forms.Label();
			Label5 = new System.Windows.Forms.Label();
			Label11 = new System.Windows.Forms.Label();
			Label6 = new System.Windows.Forms.Label();
			Label10 = new System.Windows.Forms.Label();
			Label9 = new System.Windows.Forms.Label();
			nudDailyRateOfChangePercent = new System.Windows.Forms.NumericUpDown();
			TabPage6 = new System.Windows.Forms.TabPage();
			gbStep6 = new System.Windows.Forms.GroupBox();
			TabControlAdv1 = new Syncfusion.Windows.Forms.Tools.TabControlAdv();
			Results = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
			gcThroughputWithPacketlossMBps = new Dundas.Gauges.WinControl.GaugeContainer();
			lblThroughputWithLatencyAndPacketLoss = new System.Windows.Forms.Label();
			Label47 = new System.Windows.Forms.Label();
			Label49 = new System.Windows.Forms.Label();
			Label50 = new System.Windows.Forms.Label();
			Label51 = new System.Windows.Forms.Label();
			gcTimeWithPacketlossMinutes = new Dundas.Gauges.WinControl.GaugeContainer();
			gcTimeWithPacketlossSeconds = new Dundas.Gauges.WinControl.GaugeContainer();
			Label52 = new System.Windows.Forms.Label();
			gcTimeWithPacketlossHours = new Dundas.Gauges.WinControl.GaugeContainer();
			gcTimeWithPacketlossDays = new Dundas.Gauges.WinControl.GaugeContainer();
			Label53 = new System.Windows.Forms.Label();
			Label54 = new System.Windows.Forms.Label();
			Label72 = new System.Windows.Forms.Label();
			Label74 = new System.Windows.Forms.Label();
			gcThroughputWithPacketlossKBps = new Dundas.Gauges.WinControl.GaugeContainer();
			Label76 = new System.Windows.Forms.Label();
			Label77 = new System.Windows.Forms.Label();
			Label80 = new System.Windows.Forms.Label();
			gcThroughputIgnoringPacketlossMBps = new Dundas.Gauges.WinControl.GaugeContainer();
			Label75 = new System.Windows.Forms.Label();
			Label44 = new System.Windows.Forms.Label();
			Label48 = new System.Windows.Forms.Label();
			Label1 = new System.Windows.Forms.Label();
			Label29 = new System.Windows.Forms.Label();
			gcTimeIgnoringPacketlossMinutes = new Dundas.Gauges.WinControl.GaugeContainer();
			gcTimeIgnoringPacketlossSeconds = new Dundas.Gauges.WinControl.GaugeContainer();
			lblTransferTimeDays = new System.Windows.Forms.Label();
			gcTimeIgnoringPacketlossHours = new Dundas.Gauges.WinControl.GaugeContainer();
			gcTimeIgnoringPacketlossDays = new Dundas.Gauges.WinControl.GaugeContainer();
			Label28 = new System.Windows.Forms.Label();
			Label39 = new System.Windows.Forms.Label();
			Label31 = new System.Windows.Forms.Label();
			Label35 = new System.Windows.Forms.Label();
			gcThroughputIgnoringPacketlossKBps = new Dundas.Gauges.WinControl.GaugeContainer();
			Label12 = new System.Windows.Forms.Label();
			Label32 = new System.Windows.Forms.Label();
			Label33 = new System.Windows.Forms.Label();
			Label87 = new System.Windows.Forms.Label();
			TabPage7 = new System.Windows.Forms.TabPage();
			gbStep7 = new System.Windows.Forms.GroupBox();
			GroupBox11 = new System.Windows.Forms.GroupBox();
			clCopyToMyPortfolio = new System.Windows.Forms.Button();
			clNothingDiscardResults = new System.Windows.Forms.Button();
			Label71 = new System.Windows.Forms.Label();
			PictureBox1 = new System.Windows.Forms.PictureBox();
			lblStep7 = new System.Windows.Forms.Label();
			GroupBox7.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)pbTechnologySelectedCheckMark).BeginInit();
			((System.ComponentModel.ISupportInitialize)pbNetCalculationCheckMark).BeginInit();
			((System.ComponentModel.ISupportInitialize)pbNetworkTypeSelectedCheckMark).BeginInit();
			((System.ComponentModel.ISupportInitialize)pbTransferSizeSelectedCheckMark).BeginInit();
			((System.ComponentModel.ISupportInitialize)pbNetworkQualitySelectedCheckMark).BeginInit();
			GroupBox9.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)gcLinearCapacity).BeginInit();
			((System.ComponentModel.ISupportInitialize)gcCapacity).BeginInit();
			((System.ComponentModel.ISupportInitialize)pbStep2Help1).BeginInit();
			TabControlWizard.SuspendLayout();
			TabPage1.SuspendLayout();
			gbStep1.SuspendLayout();
			FlowLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)pbStep1Help1).BeginInit();
			((System.ComponentModel.ISupportInitialize)pbMagicWand).BeginInit();
			TabPage2.SuspendLayout();
			gbStep2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)PictureBox10).BeginInit();
			((System.ComponentModel.ISupportInitialize)PictureBox5).BeginInit();
			TabPage3.SuspendLayout();
			gbStep3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)PictureBox8).BeginInit();
			((System.ComponentModel.ISupportInitialize)PictureBox7).BeginInit();
			((System.ComponentModel.ISupportInitialize)nudConvertedMBps).BeginInit();
			((System.ComponentModel.ISupportInitialize)nudConvertedKBps).BeginInit();
			((System.ComponentModel.ISupportInitialize)nudStartingBandwidthMbps).BeginInit();
			TabPage4.SuspendLayout();
			gbStep4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)PictureBox11).BeginInit();
			((System.ComponentModel.ISupportInitialize)pbFinalThroughput).BeginInit();
			((System.ComponentModel.ISupportInitialize)pbWindowSize).BeginInit();
			((System.ComponentModel.ISupportInitialize)PictureBox2).BeginInit();
			((System.ComponentModel.ISupportInitialize)nudLatencyPacketLossMBps).BeginInit();
			((System.ComponentModel.ISupportInitialize)nudPacketLossPercent).BeginInit();
			((System.ComponentModel.ISupportInitialize)nudLatencyMBps).BeginInit();
			((System.ComponentModel.ISupportInitialize)nudNetworkLatencymsec).BeginInit();
			((System.ComponentModel.ISupportInitialize)nudWindowSizeBytes).BeginInit();
			((System.ComponentModel.ISupportInitialize)nudAvailableBandwidthPercent).BeginInit();
			((System.ComponentModel.ISupportInitialize)nudEffectiveMBps).BeginInit();
			((System.ComponentModel.ISupportInitialize)nudEffectiveKBps).BeginInit();
			TabPage5.SuspendLayout();
			gbStep5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)PictureBox9).BeginInit();
			((System.ComponentModel.ISupportInitialize)pbTransferSize).BeginInit();
			((System.ComponentModel.ISupportInitialize)nudNetTransferSize).BeginInit();
			((System.ComponentModel.ISupportInitialize)nudChangeRatePerDayHrPerDay).BeginInit();
			((System.ComponentModel.ISupportInitialize)nudReplicationFreqMin).BeginInit();
			((System.ComponentModel.ISupportInitialize)nudDatasetSize).BeginInit();
			((System.ComponentModel.ISupportInitialize)nudDailyRateOfChangePercent).BeginInit();
			TabPage6.SuspendLayout();
			gbStep6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)TabControlAdv1).BeginInit();
			TabControlAdv1.SuspendLayout();
			Results.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)gcThroughputWithPacketlossMBps).BeginInit();
			((System.ComponentModel.ISupportInitialize)gcTimeWithPacketlossMinutes).BeginInit();
			((System.ComponentModel.ISupportInitialize)gcTimeWithPacketlossSeconds).BeginInit();
			((System.ComponentModel.ISupportInitialize)gcTimeWithPacketlossHours).BeginInit();
			((System.ComponentModel.ISupportInitialize)gcTimeWithPacketlossDays).BeginInit();
			((System.ComponentModel.ISupportInitialize)gcThroughputWithPacketlossKBps).BeginInit();
			((System.ComponentModel.ISupportInitialize)gcThroughputIgnoringPacketlossMBps).BeginInit();
			((System.ComponentModel.ISupportInitialize)gcTimeIgnoringPacketlossMinutes).BeginInit();
			((System.ComponentModel.ISupportInitialize)gcTimeIgnoringPacketlossSeconds).BeginInit();
			((System.ComponentModel.ISupportInitialize)gcTimeIgnoringPacketlossHours).BeginInit();
			((System.ComponentModel.ISupportInitialize)gcTimeIgnoringPacketlossDays).BeginInit();
			((System.ComponentModel.ISupportInitialize)gcThroughputIgnoringPacketlossKBps).BeginInit();
			TabPage7.SuspendLayout();
			gbStep7.SuspendLayout();
			GroupBox11.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)PictureBox1).BeginInit();
			this.SuspendLayout();
			//
			//ToolTip1
			//
			this.ToolTip1.AutoPopDelay = 32767;
			this.ToolTip1.InitialDelay = 500;
			this.ToolTip1.ReshowDelay = 100;
			this.ToolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			//
			//lblCapacityWizardStep
			//
			this.lblCapacityWizardStep.AutoSize = true;
			this.lblCapacityWizardStep.Font = new System.Drawing.Font("Arial", 16f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
			this.lblCapacityWizardStep.ForeColor = System.Drawing.Color.White;
			this.lblCapacityWizardStep.Location = new System.Drawing.Point(256, 4);
			this.lblCapacityWizardStep.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.lblCapacityWizardStep.Name = "lblCapacityWizardStep";
			this.lblCapacityWizardStep.Size = new System.Drawing.Size(119, 25);
			this.lblCapacityWizardStep.TabIndex = 0;
			this.lblCapacityWizardStep.Text = "Step 1 of 6";
			//
			//GroupBox7
			//
			this.GroupBox7.Controls.Add(this.lblNetCalculation2);
			this.GroupBox7.Controls.Add(this.lblNetTransferTimeWithPacketlossSeconds2);
			this.GroupBox7.Controls.Add(this.lblNetTransferTimeWithPacketlossSeconds);
			this.GroupBox7.Controls.Add(this.lblNetTransferTimeIgnoringPacketlossSeconds2);
			this.GroupBox7.Controls.Add(this.lblOperatingSystem);
			this.GroupBox7.Controls.Add(this.lblSnapMirrorOrSnapVault);
			this.GroupBox7.Controls.Add(this.lblReplicationTechnologySelected);
			this.GroupBox7.Controls.Add(this.pbTechnologySelectedCheckMark);
			this.GroupBox7.Controls.Add(this.lblAvailableBandwidthPercent);
			this.GroupBox7.Controls.Add(this.lblPacketLoss);
			this.GroupBox7.Controls.Add(this.lblNetTransferTimeIgnoringPacketlossSeconds);
			this.GroupBox7.Controls.Add(this.lblNetCalculation);
			this.GroupBox7.Controls.Add(this.lblTransferSize);
			this.GroupBox7.Controls.Add(this.lblNetworkLatency);
			this.GroupBox7.Controls.Add(this.lblDataSetSize);
			this.GroupBox7.Controls.Add(this.lblTransferSizeSelected);
			this.GroupBox7.Controls.Add(this.lblWindowSizeBytes);
			this.GroupBox7.Controls.Add(this.lblNetworkQualitySelected);
			this.GroupBox7.Controls.Add(this.lblNetworkType);
			this.GroupBox7.Controls.Add(this.lblNetworkTypeSelected);
			this.GroupBox7.Controls.Add(this.pbNetCalculationCheckMark);
			this.GroupBox7.Controls.Add(this.pbNetworkTypeSelectedCheckMark);
			this.GroupBox7.Controls.Add(this.pbTransferSizeSelectedCheckMark);
			this.GroupBox7.Controls.Add(this.pbNetworkQualitySelectedCheckMark);
			this.GroupBox7.Controls.Add(this.Label56);
			this.GroupBox7.Location = new System.Drawing.Point(504, 39);
			this.GroupBox7.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.GroupBox7.Name = "GroupBox7";
			this.GroupBox7.Padding = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.GroupBox7.Size = new System.Drawing.Size(280, 597);
			this.GroupBox7.TabIndex = 3;
			this.GroupBox7.TabStop = false;
			//
			//lblNetCalculation2
			//
			this.lblNetCalculation2.AutoSize = true;
			this.lblNetCalculation2.Font = new System.Drawing.Font("Arial", 9.75f);
			this.lblNetCalculation2.ForeColor = System.Drawing.Color.White;
			this.lblNetCalculation2.Location = new System.Drawing.Point(58, 427);
			this.lblNetCalculation2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.lblNetCalculation2.Name = "lblNetCalculation2";
			this.lblNetCalculation2.Size = new System.Drawing.Size(126, 16);
			this.lblNetCalculation2.TabIndex = 15;
			this.lblNetCalculation2.Text = "Transfer Throughput:";
			this.lblNetCalculation2.Visible = false;
			//
			//lblNetTransferTimeWithPacketlossSeconds2
			//
			this.lblNetTransferTimeWithPacketlossSeconds2.AutoSize = true;
			this.lblNetTransferTimeWithPacketlossSeconds2.Font = new System.Drawing.Font("Arial", 9.75f);
			this.lblNetTransferTimeWithPacketlossSeconds2.ForeColor = System.Drawing.Color.White;
			this.lblNetTransferTimeWithPacketlossSeconds2.Location = new System.Drawing.Point(84, 519);
			this.lblNetTransferTimeWithPacketlossSeconds2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.lblNetTransferTimeWithPacketlossSeconds2.Name = "lblNetTransferTimeWithPacketlossSeconds2";
			this.lblNetTransferTimeWithPacketlossSeconds2.Size = new System.Drawing.Size(105, 16);
			this.lblNetTransferTimeWithPacketlossSeconds2.TabIndex = 19;
			this.lblNetTransferTimeWithPacketlossSeconds2.Text = "transfer time sec";
			this.lblNetTransferTimeWithPacketlossSeconds2.Visible = false;
			//
			//lblNetTransferTimeWithPacketlossSeconds
			//
			this.lblNetTransferTimeWithPacketlossSeconds.AutoSize = true;
			this.lblNetTransferTimeWithPacketlossSeconds.Font = new System.Drawing.Font("Arial", 9.75f);
			this.lblNetTransferTimeWithPacketlossSeconds.ForeColor = System.Drawing.Color.White;
			this.lblNetTransferTimeWithPacketlossSeconds.Location = new System.Drawing.Point(68, 496);
			this.lblNetTransferTimeWithPacketlossSeconds.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.lblNetTransferTimeWithPacketlossSeconds.Name = "lblNetTransferTimeWithPacketlossSeconds";
			this.lblNetTransferTimeWithPacketlossSeconds.Size = new System.Drawing.Size(187, 16);
			this.lblNetTransferTimeWithPacketlossSeconds.TabIndex = 18;
			this.lblNetTransferTimeWithPacketlossSeconds.Text = "With Latency and Packet Loss";
			this.lblNetTransferTimeWithPacketlossSeconds.Visible = false;
			//
			//lblNetTransferTimeIgnoringPacketlossSeconds2
			//
			this.lblNetTransferTimeIgnoringPacketlossSeconds2.AutoSize = true;
			this.lblNetTransferTimeIgnoringPacketlossSeconds2.Font = new System.Drawing.Font("Arial", 9.75f);
			this.lblNetTransferTimeIgnoringPacketlossSeconds2.ForeColor = System.Drawing.Color.White;
			this.lblNetTransferTimeIgnoringPacketlossSeconds2.Location = new System.Drawing.Point(84, 473);
			this.lblNetTransferTimeIgnoringPacketlossSeconds2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.lblNetTransferTimeIgnoringPacketlossSeconds2.Name = "lblNetTransferTimeIgnoringPacketlossSeconds2";
			this.lblNetTransferTimeIgnoringPacketlossSeconds2.Size = new System.Drawing.Size(105, 16);
			this.lblNetTransferTimeIgnoringPacketlossSeconds2.TabIndex = 17;
			this.lblNetTransferTimeIgnoringPacketlossSeconds2.Text = "transfer time sec";
			this.lblNetTransferTimeIgnoringPacketlossSeconds2.Visible = false;
			//
			//lblOperatingSystem
			//
			this.lblOperatingSystem.Font = new System.Drawing.Font("Arial", 9.75f);
			this.lblOperatingSystem.ForeColor = System.Drawing.Color.White;
			this.lblOperatingSystem.Location = new System.Drawing.Point(55, 103);
			this.lblOperatingSystem.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.lblOperatingSystem.Name = "lblOperatingSystem";
			this.lblOperatingSystem.Size = new System.Drawing.Size(194, 25);
			this.lblOperatingSystem.TabIndex = 3;
			this.lblOperatingSystem.Text = "operating system";
			this.lblOperatingSystem.Visible = false;
			//
			//lblSnapMirrorOrSnapVault
			//
			this.lblSnapMirrorOrSnapVault.AutoSize = true;
			this.lblSnapMirrorOrSnapVault.Font = new System.Drawing.Font("Arial", 9.75f);
			this.lblSnapMirrorOrSnapVault.ForeColor = System.Drawing.Color.White;
			this.lblSnapMirrorOrSnapVault.Location = new System.Drawing.Point(55, 78);
			this.lblSnapMirrorOrSnapVault.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.lblSnapMirrorOrSnapVault.Name = "lblSnapMirrorOrSnapVault";
			this.lblSnapMirrorOrSnapVault.Size = new System.Drawing.Size(142, 16);
			this.lblSnapMirrorOrSnapVault.TabIndex = 2;
			this.lblSnapMirrorOrSnapVault.Text = "snapmirror or snapvault";
			this.lblSnapMirrorOrSnapVault.Visible = false;
			//
			//lblReplicationTechnologySelected
			//
			this.lblReplicationTechnologySelected.AutoSize = true;
			this.lblReplicationTechnologySelected.Font = new System.Drawing.Font("Arial", 9.75f);
			this.lblReplicationTechnologySelected.ForeColor = System.Drawing.Color.White;
			this.lblReplicationTechnologySelected.Location = new System.Drawing.Point(45, 53);
			this.lblReplicationTechnologySelected.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.lblReplicationTechnologySelected.Name = "lblReplicationTechnologySelected";
			this.lblReplicationTechnologySelected.Size = new System.Drawing.Size(200, 16);
			this.lblReplicationTechnologySelected.TabIndex = 1;
			this.lblReplicationTechnologySelected.Text = "Replication Technology Selected:";
			this.lblReplicationTechnologySelected.Visible = false;
			//
			//pbTechnologySelectedCheckMark
			//
			this.pbTechnologySelectedCheckMark.Image = (System.Drawing.Image)resources.GetObject("pbTechnologySelectedCheckMark.Image");
			this.pbTechnologySelectedCheckMark.Location = new System.Drawing.Point(10, 45);
			this.pbTechnologySelectedCheckMark.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.pbTechnologySelectedCheckMark.Name = "pbTechnologySelectedCheckMark";
			this.pbTechnologySelectedCheckMark.Size = new System.Drawing.Size(36, 34);
			this.pbTechnologySelectedCheckMark.TabIndex = 68;
			this.pbTechnologySelectedCheckMark.TabStop = false;
			this.pbTechnologySelectedCheckMark.Visible = false;
			//
			//lblAvailableBandwidthPercent
			//
			this.lblAvailableBandwidthPercent.AutoSize = true;
			this.lblAvailableBandwidthPercent.Font = new System.Drawing.Font("Arial", 9.75f);
			this.lblAvailableBandwidthPercent.ForeColor = System.Drawing.Color.White;
			this.lblAvailableBandwidthPercent.Location = new System.Drawing.Point(58, 216);
			this.lblAvailableBandwidthPercent.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.lblAvailableBandwidthPercent.Name = "lblAvailableBandwidthPercent";
			this.lblAvailableBandwidthPercent.Size = new System.Drawing.Size(119, 16);
			this.lblAvailableBandwidthPercent.TabIndex = 7;
			this.lblAvailableBandwidthPercent.Text = "available bandwidth";
			this.lblAvailableBandwidthPercent.Visible = false;
			//
			//lblPacketLoss
			//
			this.lblPacketLoss.AutoSize = true;
			this.lblPacketLoss.Font = new System.Drawing.Font("Arial", 9.75f);
			this.lblPacketLoss.ForeColor = System.Drawing.Color.White;
			this.lblPacketLoss.Location = new System.Drawing.Point(57, 268);
			this.lblPacketLoss.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.lblPacketLoss.Name = "lblPacketLoss";
			this.lblPacketLoss.Size = new System.Drawing.Size(75, 16);
			this.lblPacketLoss.TabIndex = 9;
			this.lblPacketLoss.Text = "packet loss";
			this.lblPacketLoss.Visible = false;
			//
			//lblNetTransferTimeIgnoringPacketlossSeconds
			//
			this.lblNetTransferTimeIgnoringPacketlossSeconds.AutoSize = true;
			this.lblNetTransferTimeIgnoringPacketlossSeconds.Font = new System.Drawing.Font("Arial", 9.75f);
			this.lblNetTransferTimeIgnoringPacketlossSeconds.ForeColor = System.Drawing.Color.White;
			this.lblNetTransferTimeIgnoringPacketlossSeconds.Location = new System.Drawing.Point(68, 450);
			this.lblNetTransferTimeIgnoringPacketlossSeconds.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.lblNetTransferTimeIgnoringPacketlossSeconds.Name = "lblNetTransferTimeIgnoringPacketlossSeconds";
			this.lblNetTransferTimeIgnoringPacketlossSeconds.Size = new System.Drawing.Size(130, 16);
			this.lblNetTransferTimeIgnoringPacketlossSeconds.TabIndex = 16;
			this.lblNetTransferTimeIgnoringPacketlossSeconds.Text = "Ignoring Packet Loss";
			this.lblNetTransferTimeIgnoringPacketlossSeconds.Visible = false;
			//
			//lblNetCalculation
			//
			this.lblNetCalculation.AutoSize = true;
			this.lblNetCalculation.Font = new System.Drawing.Font("Arial", 9.75f);
			this.lblNetCalculation.ForeColor = System.Drawing.Color.White;
			this.lblNetCalculation.Location = new System.Drawing.Point(50, 404);
			this.lblNetCalculation.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.lblNetCalculation.Name = "lblNetCalculation";
			this.lblNetCalculation.Size = new System.Drawing.Size(100, 16);
			this.lblNetCalculation.TabIndex = 14;
			this.lblNetCalculation.Text = "Net Calculation:";
			this.lblNetCalculation.Visible = false;
			//
			//lblTransferSize
			//
			this.lblTransferSize.Font = new System.Drawing.Font("Arial", 9.75f);
			this.lblTransferSize.ForeColor = System.Drawing.Color.White;
			this.lblTransferSize.Location = new System.Drawing.Point(60, 373);
			this.lblTransferSize.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.lblTransferSize.Name = "lblTransferSize";
			this.lblTransferSize.Size = new System.Drawing.Size(194, 25);
			this.lblTransferSize.TabIndex = 13;
			this.lblTransferSize.Text = "transfer size";
			this.lblTransferSize.Visible = false;
			//
			//lblNetworkLatency
			//
			this.lblNetworkLatency.AutoSize = true;
			this.lblNetworkLatency.Font = new System.Drawing.Font("Arial", 9.75f);
			this.lblNetworkLatency.ForeColor = System.Drawing.Color.White;
			this.lblNetworkLatency.Location = new System.Drawing.Point(57, 242);
			this.lblNetworkLatency.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.lblNetworkLatency.Name = "lblNetworkLatency";
			this.lblNetworkLatency.Size = new System.Drawing.Size(99, 16);
			this.lblNetworkLatency.TabIndex = 8;
			this.lblNetworkLatency.Text = "network latency";
			this.lblNetworkLatency.Visible = false;
			//
			//lblDataSetSize
			//
			this.lblDataSetSize.AutoSize = true;
			this.lblDataSetSize.Font = new System.Drawing.Font("Arial", 9.75f);
			this.lblDataSetSize.ForeColor = System.Drawing.Color.White;
			this.lblDataSetSize.Location = new System.Drawing.Point(60, 348);
			this.lblDataSetSize.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.lblDataSetSize.Name = "lblDataSetSize";
			this.lblDataSetSize.Size = new System.Drawing.Size(83, 16);
			this.lblDataSetSize.TabIndex = 12;
			this.lblDataSetSize.Text = "data set size";
			this.lblDataSetSize.Visible = false;
			//
			//lblTransferSizeSelected
			//
			this.lblTransferSizeSelected.AutoSize = true;
			this.lblTransferSizeSelected.Font = new System.Drawing.Font("Arial", 9.75f);
			this.lblTransferSizeSelected.ForeColor = System.Drawing.Color.White;
			this.lblTransferSizeSelected.Location = new System.Drawing.Point(50, 323);
			this.lblTransferSizeSelected.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.lblTransferSizeSelected.Name = "lblTransferSizeSelected";
			this.lblTransferSizeSelected.Size = new System.Drawing.Size(143, 16);
			this.lblTransferSizeSelected.TabIndex = 11;
			this.lblTransferSizeSelected.Text = "Transfer Size Selected:";
			this.lblTransferSizeSelected.Visible = false;
			//
			//lblWindowSizeBytes
			//
			this.lblWindowSizeBytes.AutoSize = true;
			this.lblWindowSizeBytes.Font = new System.Drawing.Font("Arial", 9.75f);
			this.lblWindowSizeBytes.ForeColor = System.Drawing.Color.White;
			this.lblWindowSizeBytes.Location = new System.Drawing.Point(55, 294);
			this.lblWindowSizeBytes.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.lblWindowSizeBytes.Name = "lblWindowSizeBytes";
			this.lblWindowSizeBytes.Size = new System.Drawing.Size(78, 16);
			this.lblWindowSizeBytes.TabIndex = 10;
			this.lblWindowSizeBytes.Text = "window size";
			this.lblWindowSizeBytes.Visible = false;
			//
			//lblNetworkQualitySelected
			//
			this.lblNetworkQualitySelected.AutoSize = true;
			this.lblNetworkQualitySelected.Font = new System.Drawing.Font("Arial", 9.75f);
			this.lblNetworkQualitySelected.ForeColor = System.Drawing.Color.White;
			this.lblNetworkQualitySelected.Location = new System.Drawing.Point(47, 190);
			this.lblNetworkQualitySelected.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.lblNetworkQualitySelected.Name = "lblNetworkQualitySelected";
			this.lblNetworkQualitySelected.Size = new System.Drawing.Size(159, 16);
			this.lblNetworkQualitySelected.TabIndex = 6;
			this.lblNetworkQualitySelected.Text = "Network Quality Selected:";
			this.lblNetworkQualitySelected.Visible = false;
			//
			//lblNetworkType
			//
			this.lblNetworkType.AutoSize = true;
			this.lblNetworkType.Font = new System.Drawing.Font("Arial", 9.75f);
			this.lblNetworkType.ForeColor = System.Drawing.Color.White;
			this.lblNetworkType.Location = new System.Drawing.Point(57, 159);
			this.lblNetworkType.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.lblNetworkType.Name = "lblNetworkType";
			this.lblNetworkType.Size = new System.Drawing.Size(82, 16);
			this.lblNetworkType.TabIndex = 5;
			this.lblNetworkType.Text = "network type";
			this.lblNetworkType.Visible = false;
			//
			//lblNetworkTypeSelected
			//
			this.lblNetworkTypeSelected.AutoSize = true;
			this.lblNetworkTypeSelected.Font = new System.Drawing.Font("Arial", 9.75f);
			this.lblNetworkTypeSelected.ForeColor = System.Drawing.Color.White;
			this.lblNetworkTypeSelected.Location = new System.Drawing.Point(47, 134);
			this.lblNetworkTypeSelected.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.lblNetworkTypeSelected.Name = "lblNetworkTypeSelected";
			this.lblNetworkTypeSelected.Size = new System.Drawing.Size(145, 16);
			this.lblNetworkTypeSelected.TabIndex = 4;
			this.lblNetworkTypeSelected.Text = "Network Type Selected:";
			this.lblNetworkTypeSelected.Visible = false;
			//
			//pbNetCalculationCheckMark
			//
			this.pbNetCalculationCheckMark.Image = (System.Drawing.Image)resources.GetObject("pbNetCalculationCheckMark.Image");
			this.pbNetCalculationCheckMark.Location = new System.Drawing.Point(15, 396);
			this.pbNetCalculationCheckMark.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.pbNetCalculationCheckMark.Name = "pbNetCalculationCheckMark";
			this.pbNetCalculationCheckMark.Size = new System.Drawing.Size(36, 34);
			this.pbNetCalculationCheckMark.TabIndex = 61;
			this.pbNetCalculationCheckMark.TabStop = false;
			this.pbNetCalculationCheckMark.Visible = false;
			//
			//pbNetworkTypeSelectedCheckMark
			//
			this.pbNetworkTypeSelectedCheckMark.Image = (System.Drawing.Image)resources.GetObject("pbNetworkTypeSelectedCheckMark.Image");
			this.pbNetworkTypeSelectedCheckMark.Location = new System.Drawing.Point(12, 126);
			this.pbNetworkTypeSelectedCheckMark.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.pbNetworkTypeSelectedCheckMark.Name = "pbNetworkTypeSelectedCheckMark";
			this.pbNetworkTypeSelectedCheckMark.Size = new System.Drawing.Size(36, 34);
			this.pbNetworkTypeSelectedCheckMark.TabIndex = 58;
			this.pbNetworkTypeSelectedCheckMark.TabStop = false;
			this.pbNetworkTypeSelectedCheckMark.Visible = false;
			//
			//pbTransferSizeSelectedCheckMark
			//
			this.pbTransferSizeSelectedCheckMark.Image = (System.Drawing.Image)resources.GetObject("pbTransferSizeSelectedCheckMark.Image");
			this.pbTransferSizeSelectedCheckMark.Location = new System.Drawing.Point(15, 315);
			this.pbTransferSizeSelectedCheckMark.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.pbTransferSizeSelectedCheckMark.Name = "pbTransferSizeSelectedCheckMark";
			this.pbTransferSizeSelectedCheckMark.Size = new System.Drawing.Size(36, 34);
			this.pbTransferSizeSelectedCheckMark.TabIndex = 57;
			this.pbTransferSizeSelectedCheckMark.TabStop = false;
			this.pbTransferSizeSelectedCheckMark.Visible = false;
			//
			//pbNetworkQualitySelectedCheckMark
			//
			this.pbNetworkQualitySelectedCheckMark.Image = (System.Drawing.Image)resources.GetObject("pbNetworkQualitySelectedCheckMark.Image");
			this.pbNetworkQualitySelectedCheckMark.Location = new System.Drawing.Point(12, 182);
			this.pbNetworkQualitySelectedCheckMark.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.pbNetworkQualitySelectedCheckMark.Name = "pbNetworkQualitySelectedCheckMark";
			this.pbNetworkQualitySelectedCheckMark.Size = new System.Drawing.Size(36, 34);
			this.pbNetworkQualitySelectedCheckMark.TabIndex = 56;
			this.pbNetworkQualitySelectedCheckMark.TabStop = false;
			this.pbNetworkQualitySelectedCheckMark.Visible = false;
			//
			//Label56
			//
			this.Label56.AutoSize = true;
			this.Label56.Font = new System.Drawing.Font("Arial", 9.75f);
			this.Label56.ForeColor = System.Drawing.Color.White;
			this.Label56.Location = new System.Drawing.Point(9, 22);
			this.Label56.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.Label56.Name = "Label56";
			this.Label56.Size = new System.Drawing.Size(89, 16);
			this.Label56.TabIndex = 0;
			this.Label56.Text = "Your Choices:";
			//
			//GroupBox9
			//
			this.GroupBox9.Controls.Add(this.clPreviousStep);
			this.GroupBox9.Controls.Add(this.clNextStep);
			this.GroupBox9.Location = new System.Drawing.Point(18, 573);
			this.GroupBox9.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.GroupBox9.Name = "GroupBox9";
			this.GroupBox9.Padding = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.GroupBox9.Size = new System.Drawing.Size(472, 63);
			this.GroupBox9.TabIndex = 2;
			this.GroupBox9.TabStop = false;
			//
			//clPreviousStep
			//
			this.clPreviousStep.Enabled = false;
			this.clPreviousStep.Font = new System.Drawing.Font("Arial", 9.75f);
			this.clPreviousStep.ForeColor = System.Drawing.Color.White;
			this.clPreviousStep.Image = (System.Drawing.Image)resources.GetObject("clPreviousStep.Image");
			this.clPreviousStep.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.clPreviousStep.Location = new System.Drawing.Point(10, 10);
			this.clPreviousStep.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.clPreviousStep.Name = "clPreviousStep";
			this.clPreviousStep.Size = new System.Drawing.Size(159, 50);
			this.clPreviousStep.TabIndex = 0;
			this.clPreviousStep.Text = "Previous Step";
			this.clPreviousStep.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			//clNextStep
			//
			this.clNextStep.Font = new System.Drawing.Font("Arial", 9.75f);
			this.clNextStep.ForeColor = System.Drawing.Color.White;
			this.clNextStep.Image = (System.Drawing.Image)resources.GetObject("clNextStep.Image");
			this.clNextStep.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.clNextStep.Location = new System.Drawing.Point(312, 10);
			this.clNextStep.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.clNextStep.Name = "clNextStep";
			this.clNextStep.Size = new System.Drawing.Size(136, 50);
			this.clNextStep.TabIndex = 1;
			this.clNextStep.Text = "Next Step";
			this.clNextStep.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.clNextStep.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
			//
			//Label63
			//
			this.Label63.AutoSize = true;
			this.Label63.ForeColor = System.Drawing.Color.White;
			this.Label63.Location = new System.Drawing.Point(9, 499);
			this.Label63.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.Label63.Name = "Label63";
			this.Label63.Size = new System.Drawing.Size(168, 13);
			this.Label63.TabIndex = 46;
			this.Label63.Text = "* Numbers represented in Base 10";
			//
			//Label64
			//
			this.Label64.AutoSize = true;
			this.Label64.Font = new System.Drawing.Font("Arial", 15.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
			this.Label64.ForeColor = System.Drawing.Color.White;
			this.Label64.Location = new System.Drawing.Point(391, 184);
			this.Label64.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.Label64.Name = "Label64";
			this.Label64.Size = new System.Drawing.Size(50, 24);
			this.Label64.TabIndex = 34;
			this.Label64.Text = "TB *";
			//
			//Label65
			//
			this.Label65.AutoSize = true;
			this.Label65.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
			this.Label65.ForeColor = System.Drawing.Color.White;
			this.Label65.Location = new System.Drawing.Point(9, 22);
			this.Label65.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.Label65.Name = "Label65";
			this.Label65.Size = new System.Drawing.Size(48, 16);
			this.Label65.TabIndex = 0;
			this.Label65.Text = "Step 2";
			//
			//Label66
			//
			this.Label66.AutoSize = true;
			this.Label66.ForeColor = System.Drawing.Color.White;
			this.Label66.Location = new System.Drawing.Point(6, 73);
			this.Label66.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.Label66.Name = "Label66";
			this.Label66.Size = new System.Drawing.Size(221, 13);
			this.Label66.TabIndex = 2;
			this.Label66.Text = "How much net usable capacity do you need?";
			//
			//gcLinearCapacity
			//
			this.gcLinearCapacity.BackColor = System.Drawing.Color.CornflowerBlue;
			this.gcLinearCapacity.BackFrame.BackColor = System.Drawing.Color.Gold;
			this.gcLinearCapacity.BackFrame.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
			this.gcLinearCapacity.BackFrame.FrameColor = System.Drawing.Color.DimGray;
			this.gcLinearCapacity.BackFrame.FrameGradientEndColor = System.Drawing.Color.Black;
			this.gcLinearCapacity.BackFrame.FrameShape = Dundas.Gauges.WinControl.BackFrameShape.Rectangular;
			this.gcLinearCapacity.BackFrame.FrameStyle = Dundas.Gauges.WinControl.BackFrameStyle.None;
			this.gcLinearCapacity.BackFrame.FrameWidth = 2f;
			this.gcLinearCapacity.InternalBackgroundPaint = false;
			LinearGauge3.BackFrame.BackColor = System.Drawing.Color.White;
			LinearGauge3.BackFrame.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
			LinearGauge3.BackFrame.FrameColor = System.Drawing.Color.DimGray;
			LinearGauge3.BackFrame.FrameGradientEndColor = System.Drawing.Color.Black;
			LinearGauge3.BackFrame.FrameShape = Dundas.Gauges.WinControl.BackFrameShape.Rectangular;
			LinearGauge3.BackFrame.FrameStyle = Dundas.Gauges.WinControl.BackFrameStyle.Edged;
			LinearGauge3.BackFrame.FrameWidth = 4f;
			LinearGauge3.Location.X = 0f;
			LinearGauge3.Location.Y = 0f;
			LinearGauge3.Name = "GalleryGauge";
			LinearGauge3.Orientation = Dundas.Gauges.WinControl.GaugeOrientation.Auto;
			LinearOrQuadraticPointer3.FillColor = System.Drawing.Color.GreenYellow;
			LinearOrQuadraticPointer3.FillGradientType = Dundas.Gauges.WinControl.GradientType.None;
			LinearOrQuadraticPointer3.Name = "Default";
			LinearOrQuadraticPointer3.ThermometerBackColor = System.Drawing.Color.Empty;
			LinearOrQuadraticPointer3.ThermometerBackGradientEndColor = System.Drawing.Color.Empty;
			LinearGauge3.Pointers.Add(LinearOrQuadraticPointer3);
			Scale2.BorderWidth = 1;
			Scale2.FillColor = System.Drawing.Color.Black;
			Scale2.FillGradientEndColor = System.Drawing.Color.Black;
			Scale2.Interval = 100.0;
			Scale2.MajorTickMark.BorderWidth = 0;
			Scale2.MajorTickMark.FillColor = System.Drawing.Color.Black;
			Scale2.MajorTickMark.Width = 2f;
			Scale2.Maximum = 1000.0;
			Scale2.MinorTickMark.BorderWidth = 0;
			Scale2.MinorTickMark.FillColor = System.Drawing.Color.Black;
			Scale2.MinorTickMark.Width = 2f;
			Scale2.Name = "Default";
			Scale2.Width = 3f;
			LinearGauge3.Scales.Add(Scale2);
			LinearGauge3.Size.Height = 100f;
			LinearGauge3.Size.Width = 100f;
			this.gcLinearCapacity.LinearGauges.Add(LinearGauge3);
			this.gcLinearCapacity.Location = new System.Drawing.Point(10, 251);
			this.gcLinearCapacity.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.gcLinearCapacity.Name = "gcLinearCapacity";
			this.gcLinearCapacity.Size = new System.Drawing.Size(449, 140);
			this.gcLinearCapacity.TabIndex = 31;
			InputValue3.Name = "Default";
			this.gcLinearCapacity.Values.Add(InputValue3);
			//
			//gcCapacity
			//
			this.gcCapacity.BackColor = System.Drawing.Color.CornflowerBlue;
			this.gcCapacity.BackFrame.BackColor = System.Drawing.Color.Black;
			this.gcCapacity.BackFrame.BackGradientEndColor = System.Drawing.Color.White;
			this.gcCapacity.BackFrame.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
			this.gcCapacity.BackFrame.BorderColor = System.Drawing.Color.Gainsboro;
			this.gcCapacity.BackFrame.BorderWidth = 2;
			this.gcCapacity.BackFrame.FrameColor = System.Drawing.Color.DarkGray;
			this.gcCapacity.BackFrame.FrameGradientType = Dundas.Gauges.WinControl.GradientType.None;
			this.gcCapacity.BackFrame.FrameShape = Dundas.Gauges.WinControl.BackFrameShape.Rectangular;
			this.gcCapacity.BackFrame.FrameStyle = Dundas.Gauges.WinControl.BackFrameStyle.Simple;
			this.gcCapacity.BackFrame.FrameWidth = 0f;
			this.gcCapacity.InternalBackgroundPaint = false;
			this.gcCapacity.Location = new System.Drawing.Point(10, 119);
			this.gcCapacity.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.gcCapacity.Name = "gcCapacity";
			NumericIndicator1.BackColor = System.Drawing.Color.Transparent;
			NumericIndicator1.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
			NumericIndicator1.BorderColor = System.Drawing.Color.Gainsboro;
			NumericIndicator1.BorderWidth = 0;
			NumericIndicator1.DecimalColor = System.Drawing.Color.FromArgb(192, 255, 192);
			NumericIndicator1.Decimals = 0;
			NumericIndicator1.DigitColor = System.Drawing.Color.FromArgb(192, 255, 192);
			NumericIndicator1.Digits = 4;
			NumericIndicator1.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Mechanical;
			NumericIndicator1.LedDimColor = System.Drawing.Color.FromArgb(64, 64, 64);
			NumericIndicator1.Location.X = 0f;
			NumericIndicator1.Location.Y = 0f;
			NumericIndicator1.Name = "Indicator1";
			NumericIndicator1.Parent = "";
			NumericIndicator1.ShowDecimalPoint = true;
			NumericIndicator1.ShowLeadingZeros = false;
			NumericIndicator1.Size.Height = 99f;
			NumericIndicator1.Size.Width = 99f;
			NumericIndicator1.Style = Dundas.Gauges.WinControl.NumericIndicatorStyle.Mechanical;
			NumericIndicator1.Value = 0.0;
			this.gcCapacity.NumericIndicators.Add(NumericIndicator1);
			this.gcCapacity.Size = new System.Drawing.Size(371, 112);
			this.gcCapacity.TabIndex = 30;
			InputValue4.Name = "Default";
			this.gcCapacity.Values.Add(InputValue4);
			//
			//pbStep2Help1
			//
			this.pbStep2Help1.Image = (System.Drawing.Image)resources.GetObject("pbStep2Help1.Image");
			this.pbStep2Help1.Location = new System.Drawing.Point(391, 142);
			this.pbStep2Help1.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.pbStep2Help1.Name = "pbStep2Help1";
			this.pbStep2Help1.Size = new System.Drawing.Size(37, 38);
			this.pbStep2Help1.TabIndex = 45;
			this.pbStep2Help1.TabStop = false;
			//
			//clCapacityDown
			//
			this.clCapacityDown.ForeColor = System.Drawing.Color.White;
			this.clCapacityDown.Image = (System.Drawing.Image)resources.GetObject("clCapacityDown.Image");
			this.clCapacityDown.Location = new System.Drawing.Point(69, 400);
			this.clCapacityDown.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.clCapacityDown.Name = "clCapacityDown";
			this.clCapacityDown.Size = new System.Drawing.Size(103, 69);
			this.clCapacityDown.TabIndex = 33;
			this.clCapacityDown.Text = "Decrease Capacity";
			this.clCapacityDown.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			//
			//clCapacityUp
			//
			this.clCapacityUp.ForeColor = System.Drawing.Color.White;
			this.clCapacityUp.Image = (System.Drawing.Image)resources.GetObject("clCapacityUp.Image");
			this.clCapacityUp.Location = new System.Drawing.Point(263, 400);
			this.clCapacityUp.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
			this.clCapacityUp.Name = "clCapacityUp";
			this.clCapacityUp.Size = new System.Drawing.Size(98, 69);
			this.clCapacityUp.TabIndex = 32;
			this.clCapacityUp.Text = "Increase Capacity";
			this.clCapacityUp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			//
			//TabControlWizard
			//
			this.TabControlWizard.Controls.Add(this.TabPage1);
			this.TabControlWizard.Controls.Add(this.TabPage2);
			this.TabControlWizard.Controls.Add(this.TabPage3);
			this.TabControlWizard.Controls.Add(this.TabPage4);
			this.TabControlWizard.Controls.Add(this.TabPage5);
			this.TabControlWizard.Controls.Add(this.TabPage6);
			this.TabControlWizard.Controls.Add(this.TabPage7);
			this.TabControlWizard.Location = new System.Drawing.Point(16, 40);
			this.TabControlWizard.Name = "TabControlWizard";
			this.TabControlWizard.SelectedIndex = 0;
			this.TabControlWizard.ShowTabs = true;
			this.TabControlWizard.Size = new System.Drawing.Size(487, 529);
			this.TabControlWizard.TabIndex = 1;
			this.TabControlWizard.TabLabels = (string[])null;
			//
			//TabPage1
			//
			this.TabPage1.BackColor = System.Drawing.Color.FromArgb(0, 103, 197);
			this.TabPage1.Controls.Add(this.gbStep1);
			this.TabPage1.Location = new System.Drawing.Point(4, 22);
			this.TabPage1.Name = "TabPage1";
			this.TabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.TabPage1.Size = new System.Drawing.Size(479, 503);
			this.TabPage1.TabIndex = 0;
			this.TabPage1.Text = "TabPage1";
			InitializeComponentPart2();
			InitializeComponentPart3();
			InitializeComponentPart4();
		}
	}
}
