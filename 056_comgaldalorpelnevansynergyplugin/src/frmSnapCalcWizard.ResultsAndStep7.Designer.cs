namespace com.galdalor.pelnevan.synergy.plugins.SnapCalcWizard
{
    public partial class frmSnapCalcWizard : System.Windows.Forms.UserControl {

        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponentPart4() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSnapCalcWizard));
            Dundas.Gauges.WinControl.NumericIndicator NumericIndicator9 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.InputValue InputValue5 = new Dundas.Gauges.WinControl.InputValue();
            Dundas.Gauges.WinControl.NumericIndicator NumericIndicator10 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.InputValue InputValue6 = new Dundas.Gauges.WinControl.InputValue();
            Dundas.Gauges.WinControl.NumericIndicator NumericIndicator11 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.InputValue InputValue7 = new Dundas.Gauges.WinControl.InputValue();
            Dundas.Gauges.WinControl.NumericIndicator NumericIndicator12 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.InputValue InputValue8 = new Dundas.Gauges.WinControl.InputValue();
            Dundas.Gauges.WinControl.NumericIndicator NumericIndicator13 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.InputValue InputValue9 = new Dundas.Gauges.WinControl.InputValue();
            Dundas.Gauges.WinControl.NumericIndicator NumericIndicator14 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.InputValue InputValue10 = new Dundas.Gauges.WinControl.InputValue();
            System.Drawing.Point location315;
            System.Windows.Forms.Padding thickness;
            System.Drawing.Size size315;
            // NOTE: The following procedure is required by the Windows Form Designer
            // It can be modified using the Windows Form Designer.  
            // Do not modify it using the code editor.
            NumericIndicator9.BackColor = System.Drawing.Color.Transparent;
            NumericIndicator9.BackGradientEndColor = System.Drawing.Color.Gray;
            NumericIndicator9.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
            NumericIndicator9.BorderColor = System.Drawing.Color.Black;
            NumericIndicator9.BorderWidth = 0;
            NumericIndicator9.DecimalColor = System.Drawing.Color.White;
            NumericIndicator9.Decimals = 2;
            NumericIndicator9.DigitColor = System.Drawing.Color.White;
            NumericIndicator9.Digits = 10;
            NumericIndicator9.FormatString = "N";
            NumericIndicator9.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Mechanical;
            NumericIndicator9.LedDimColor = System.Drawing.Color.FromArgb(20, 0, 0, 0);
            NumericIndicator9.Location.X = 0f;
            NumericIndicator9.Location.Y = 0f;
            NumericIndicator9.Name = "Indicator1";
            NumericIndicator9.Parent = "";
            NumericIndicator9.ShowDecimalPoint = true;
            NumericIndicator9.ShowLeadingZeros = false;
            NumericIndicator9.Size.Height = 99f;
            NumericIndicator9.Size.Width = 99f;
            NumericIndicator9.Style = Dundas.Gauges.WinControl.NumericIndicatorStyle.Mechanical;
            NumericIndicator9.Value = 0;
            this.gcThroughputIgnoringPacketlossMBps.NumericIndicators.Add(NumericIndicator9);
            this.gcThroughputIgnoringPacketlossMBps.Size = new System.Drawing.Size(233, 35);
            this.gcThroughputIgnoringPacketlossMBps.TabIndex = 5;
            InputValue5.Name = "Default";
            this.gcThroughputIgnoringPacketlossMBps.Values.Add(InputValue5);
            // 
            // Label75
            // 
            this.Label75.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.Label75.ForeColor = System.Drawing.Color.White;
            location315 = new System.Drawing.Point(8, 19);
            this.Label75.Location = location315;
            thickness = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.Label75.Margin = thickness;
            this.Label75.Name = "Label75";
            size315 = new System.Drawing.Size(378, 18);
            this.Label75.Size = size315;
            this.Label75.TabIndex = 0;
            this.Label75.Text = "Throughput ignoring Packetloss";
            // 
            // Label44
            // 
            this.Label44.AutoSize = true;
            this.Label44.Font = new System.Drawing.Font("Arial", 9.75f);
            this.Label44.ForeColor = System.Drawing.Color.White;
            location315 = new System.Drawing.Point(24, 98);
            this.Label44.Location = location315;
            this.Label44.Name = "Label44";
            size315 = new System.Drawing.Size(122, 16);
            this.Label44.Size = size315;
            this.Label44.TabIndex = 4;
            this.Label44.Text = "Transfer Throughput";
            // 
            // Label48
            // 
            this.Label48.AutoSize = true;
            this.Label48.Font = new System.Drawing.Font("Arial", 9.75f);
            this.Label48.ForeColor = System.Drawing.Color.White;
            location315 = new System.Drawing.Point(391, 99);
            this.Label48.Location = location315;
            this.Label48.Name = "Label48";
            size315 = new System.Drawing.Size(42, 16);
            this.Label48.Size = size315;
            this.Label48.TabIndex = 6;
            this.Label48.Text = "MBps";
            // 
            // Label1
            // 
            this.Label1.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.Label1.ForeColor = System.Drawing.Color.White;
            location315 = new System.Drawing.Point(24, 152);
            this.Label1.Location = location315;
            thickness = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.Label1.Margin = thickness;
            this.Label1.Name = "Label1";
            size315 = new System.Drawing.Size(121, 18);
            this.Label1.Size = size315;
            this.Label1.TabIndex = 7;
            this.Label1.Text = "Transfer Time";
            // 
            // Label29
            // 
            this.Label29.AutoSize = true;
            this.Label29.Font = new System.Drawing.Font("Arial", 9.75f);
            this.Label29.ForeColor = System.Drawing.Color.White;
            location315 = new System.Drawing.Point(274, 173);
            this.Label29.Location = location315;
            this.Label29.Name = "Label29";
            size315 = new System.Drawing.Size(40, 16);
            this.Label29.Size = size315;
            this.Label29.TabIndex = 14;
            this.Label29.Text = "hours";
            // 
            // gcTimeIgnoringPacketlossMinutes
            // 
            this.gcTimeIgnoringPacketlossMinutes.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.gcTimeIgnoringPacketlossMinutes.BackColor = System.Drawing.Color.CornflowerBlue;
            this.gcTimeIgnoringPacketlossMinutes.BackFrame.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.gcTimeIgnoringPacketlossMinutes.BackFrame.BackGradientType = Dundas.Gauges.WinControl.GradientType.TopBottom;
            this.gcTimeIgnoringPacketlossMinutes.BackFrame.BorderWidth = 2;
            this.gcTimeIgnoringPacketlossMinutes.BackFrame.FrameColor = System.Drawing.Color.Gray;
            this.gcTimeIgnoringPacketlossMinutes.BackFrame.FrameGradientEndColor = System.Drawing.Color.Black;
            this.gcTimeIgnoringPacketlossMinutes.BackFrame.FrameShape = Dundas.Gauges.WinControl.BackFrameShape.Rectangular;
            this.gcTimeIgnoringPacketlossMinutes.BackFrame.FrameStyle = Dundas.Gauges.WinControl.BackFrameStyle.Simple;
            this.gcTimeIgnoringPacketlossMinutes.BackFrame.FrameWidth = 0f;
            this.gcTimeIgnoringPacketlossMinutes.InternalBackgroundPaint = false;
            location315 = new System.Drawing.Point(329, 147);
            this.gcTimeIgnoringPacketlossMinutes.Location = location315;
            thickness = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.gcTimeIgnoringPacketlossMinutes.Margin = thickness;
            this.gcTimeIgnoringPacketlossMinutes.Name = "gcTimeIgnoringPacketlossMinutes";
            NumericIndicator10.BackColor = System.Drawing.Color.Transparent;
            NumericIndicator10.BackGradientEndColor = System.Drawing.Color.Gray;
            NumericIndicator10.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
            NumericIndicator10.BorderColor = System.Drawing.Color.Black;
            NumericIndicator10.BorderWidth = 0;
            NumericIndicator10.DecimalColor = System.Drawing.Color.White;
            NumericIndicator10.Decimals = 0;
            NumericIndicator10.DigitColor = System.Drawing.Color.White;
            NumericIndicator10.Digits = 2;
            NumericIndicator10.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Mechanical;
            NumericIndicator10.LedDimColor = System.Drawing.Color.FromArgb(20, 0, 0, 0);
            NumericIndicator10.Location.X = 0f;
            NumericIndicator10.Location.Y = 0f;
            NumericIndicator10.Name = "Indicator1";
            NumericIndicator10.Parent = "";
            NumericIndicator10.ShowDecimalPoint = true;
            NumericIndicator10.ShowLeadingZeros = false;
            NumericIndicator10.Size.Height = 99f;
            NumericIndicator10.Size.Width = 99f;
            NumericIndicator10.Style = Dundas.Gauges.WinControl.NumericIndicatorStyle.Mechanical;
            NumericIndicator10.Value = 0;
            this.gcTimeIgnoringPacketlossMinutes.NumericIndicators.Add(NumericIndicator10);
            this.gcTimeIgnoringPacketlossMinutes.Size = new System.Drawing.Size(48, 24);
            this.gcTimeIgnoringPacketlossMinutes.TabIndex = 11;
            InputValue6.Name = "Default";
            this.gcTimeIgnoringPacketlossMinutes.Values.Add(InputValue6);
            // 
            // gcTimeIgnoringPacketlossSeconds
            // 
            this.gcTimeIgnoringPacketlossSeconds.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.gcTimeIgnoringPacketlossSeconds.BackColor = System.Drawing.Color.CornflowerBlue;
            this.gcTimeIgnoringPacketlossSeconds.BackFrame.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.gcTimeIgnoringPacketlossSeconds.BackFrame.BackGradientType = Dundas.Gauges.WinControl.GradientType.TopBottom;
            this.gcTimeIgnoringPacketlossSeconds.BackFrame.BorderWidth = 2;
            this.gcTimeIgnoringPacketlossSeconds.BackFrame.FrameColor = System.Drawing.Color.Gray;
            this.gcTimeIgnoringPacketlossSeconds.BackFrame.FrameGradientEndColor = System.Drawing.Color.Black;
            this.gcTimeIgnoringPacketlossSeconds.BackFrame.FrameShape = Dundas.Gauges.WinControl.BackFrameShape.Rectangular;
            this.gcTimeIgnoringPacketlossSeconds.BackFrame.FrameStyle = Dundas.Gauges.WinControl.BackFrameStyle.Simple;
            this.gcTimeIgnoringPacketlossSeconds.BackFrame.FrameWidth = 0f;
            this.gcTimeIgnoringPacketlossSeconds.InternalBackgroundPaint = false;
            location315 = new System.Drawing.Point(388, 147);
            this.gcTimeIgnoringPacketlossSeconds.Location = location315;
            thickness = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.gcTimeIgnoringPacketlossSeconds.Margin = thickness;
            this.gcTimeIgnoringPacketlossSeconds.Name = "gcTimeIgnoringPacketlossSeconds";
            NumericIndicator11.BackColor = System.Drawing.Color.Transparent;
            NumericIndicator11.BackGradientEndColor = System.Drawing.Color.Gray;
            NumericIndicator11.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
            NumericIndicator11.BorderColor = System.Drawing.Color.Black;
            NumericIndicator11.BorderWidth = 0;
            NumericIndicator11.DecimalColor = System.Drawing.Color.White;
            NumericIndicator11.Decimals = 0;
            NumericIndicator11.DigitColor = System.Drawing.Color.White;
            NumericIndicator11.Digits = 2;
            NumericIndicator11.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Mechanical;
            NumericIndicator11.LedDimColor = System.Drawing.Color.FromArgb(20, 0, 0, 0);
            NumericIndicator11.Location.X = 0f;
            NumericIndicator11.Location.Y = 0f;
            NumericIndicator11.Name = "Indicator1";
            NumericIndicator11.Parent = "";
            NumericIndicator11.ShowDecimalPoint = true;
            NumericIndicator11.ShowLeadingZeros = false;
            NumericIndicator11.Size.Height = 99f;
            NumericIndicator11.Size.Width = 99f;
            NumericIndicator11.Style = Dundas.Gauges.WinControl.NumericIndicatorStyle.Mechanical;
            NumericIndicator11.Value = 0;
            this.gcTimeIgnoringPacketlossSeconds.NumericIndicators.Add(NumericIndicator11);
            this.gcTimeIgnoringPacketlossSeconds.Size = new System.Drawing.Size(48, 24);
            this.gcTimeIgnoringPacketlossSeconds.TabIndex = 12;
            InputValue7.Name = "Default";
            this.gcTimeIgnoringPacketlossSeconds.Values.Add(InputValue7);
            // 
            // lblTransferTimeDays
            // 
            this.lblTransferTimeDays.AutoSize = true;
            this.lblTransferTimeDays.Font = new System.Drawing.Font("Arial", 9.75f);
            this.lblTransferTimeDays.ForeColor = System.Drawing.Color.White;
            location315 = new System.Drawing.Point(218, 173);
            this.lblTransferTimeDays.Location = location315;
            this.lblTransferTimeDays.Name = "lblTransferTimeDays";
            size315 = new System.Drawing.Size(36, 16);
            this.lblTransferTimeDays.Size = size315;
            this.lblTransferTimeDays.TabIndex = 13;
            this.lblTransferTimeDays.Text = "days";
            // 
            // gcTimeIgnoringPacketlossHours
            // 
            this.gcTimeIgnoringPacketlossHours.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.gcTimeIgnoringPacketlossHours.BackColor = System.Drawing.Color.CornflowerBlue;
            this.gcTimeIgnoringPacketlossHours.BackFrame.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.gcTimeIgnoringPacketlossHours.BackFrame.BackGradientType = Dundas.Gauges.WinControl.GradientType.TopBottom;
            this.gcTimeIgnoringPacketlossHours.BackFrame.BorderWidth = 2;
            this.gcTimeIgnoringPacketlossHours.BackFrame.FrameColor = System.Drawing.Color.Gray;
            this.gcTimeIgnoringPacketlossHours.BackFrame.FrameGradientEndColor = System.Drawing.Color.Black;
            this.gcTimeIgnoringPacketlossHours.BackFrame.FrameShape = Dundas.Gauges.WinControl.BackFrameShape.Rectangular;
            this.gcTimeIgnoringPacketlossHours.BackFrame.FrameStyle = Dundas.Gauges.WinControl.BackFrameStyle.Simple;
            this.gcTimeIgnoringPacketlossHours.BackFrame.FrameWidth = 0f;
            this.gcTimeIgnoringPacketlossHours.InternalBackgroundPaint = false;
            location315 = new System.Drawing.Point(270, 147);
            this.gcTimeIgnoringPacketlossHours.Location = location315;
            thickness = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.gcTimeIgnoringPacketlossHours.Margin = thickness;
            this.gcTimeIgnoringPacketlossHours.Name = "gcTimeIgnoringPacketlossHours";
            NumericIndicator12.BackColor = System.Drawing.Color.Transparent;
            NumericIndicator12.BackGradientEndColor = System.Drawing.Color.Gray;
            NumericIndicator12.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
            NumericIndicator12.BorderColor = System.Drawing.Color.Black;
            NumericIndicator12.BorderWidth = 0;
            NumericIndicator12.DecimalColor = System.Drawing.Color.White;
            NumericIndicator12.Decimals = 0;
            NumericIndicator12.DigitColor = System.Drawing.Color.White;
            NumericIndicator12.Digits = 2;
            NumericIndicator12.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Mechanical;
            NumericIndicator12.LedDimColor = System.Drawing.Color.FromArgb(20, 0, 0, 0);
            NumericIndicator12.Location.X = 0f;
            NumericIndicator12.Location.Y = 0f;
            NumericIndicator12.Name = "Indicator1";
            NumericIndicator12.Parent = "";
            NumericIndicator12.ShowDecimalPoint = true;
            NumericIndicator12.ShowLeadingZeros = false;
            NumericIndicator12.Size.Height = 99f;
            NumericIndicator12.Size.Width = 99f;
            NumericIndicator12.Style = Dundas.Gauges.WinControl.NumericIndicatorStyle.Mechanical;
            NumericIndicator12.Value = 0;
            this.gcTimeIgnoringPacketlossHours.NumericIndicators.Add(NumericIndicator12);
            this.gcTimeIgnoringPacketlossHours.Size = new System.Drawing.Size(48, 24);
            this.gcTimeIgnoringPacketlossHours.TabIndex = 10;
            InputValue8.Name = "Default";
            this.gcTimeIgnoringPacketlossHours.Values.Add(InputValue8);
            // 
            // gcTimeIgnoringPacketlossDays
            // 
            this.gcTimeIgnoringPacketlossDays.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.gcTimeIgnoringPacketlossDays.BackColor = System.Drawing.Color.CornflowerBlue;
            this.gcTimeIgnoringPacketlossDays.BackFrame.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.gcTimeIgnoringPacketlossDays.BackFrame.BackGradientType = Dundas.Gauges.WinControl.GradientType.TopBottom;
            this.gcTimeIgnoringPacketlossDays.BackFrame.BorderWidth = 2;
            this.gcTimeIgnoringPacketlossDays.BackFrame.FrameColor = System.Drawing.Color.Gray;
            this.gcTimeIgnoringPacketlossDays.BackFrame.FrameGradientEndColor = System.Drawing.Color.Black;
            this.gcTimeIgnoringPacketlossDays.BackFrame.FrameShape = Dundas.Gauges.WinControl.BackFrameShape.Rectangular;
            this.gcTimeIgnoringPacketlossDays.BackFrame.FrameStyle = Dundas.Gauges.WinControl.BackFrameStyle.Simple;
            this.gcTimeIgnoringPacketlossDays.BackFrame.FrameWidth = 0f;
            this.gcTimeIgnoringPacketlossDays.InternalBackgroundPaint = false;
            location315 = new System.Drawing.Point(153, 147);
            this.gcTimeIgnoringPacketlossDays.Location = location315;
            thickness = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.gcTimeIgnoringPacketlossDays.Margin = thickness;
            this.gcTimeIgnoringPacketlossDays.Name = "gcTimeIgnoringPacketlossDays";
            NumericIndicator13.BackColor = System.Drawing.Color.Transparent;
            NumericIndicator13.BackGradientEndColor = System.Drawing.Color.Gray;
            NumericIndicator13.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
            NumericIndicator13.BorderColor = System.Drawing.Color.Black;
            NumericIndicator13.BorderWidth = 0;
            NumericIndicator13.DecimalColor = System.Drawing.Color.White;
            NumericIndicator13.Decimals = 0;
            NumericIndicator13.DigitColor = System.Drawing.Color.White;
            NumericIndicator13.Digits = 9;
            NumericIndicator13.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Mechanical;
            NumericIndicator13.LedDimColor = System.Drawing.Color.FromArgb(20, 0, 0, 0);
            NumericIndicator13.Location.X = 0f;
            NumericIndicator13.Location.Y = 0f;
            NumericIndicator13.Name = "Indicator1";
            NumericIndicator13.Parent = "";
            NumericIndicator13.ShowDecimalPoint = true;
            NumericIndicator13.ShowLeadingZeros = false;
            NumericIndicator13.Size.Height = 99f;
            NumericIndicator13.Size.Width = 99f;
            NumericIndicator13.Style = Dundas.Gauges.WinControl.NumericIndicatorStyle.Mechanical;
            NumericIndicator13.Value = 0;
            this.gcTimeIgnoringPacketlossDays.NumericIndicators.Add(NumericIndicator13);
            this.gcTimeIgnoringPacketlossDays.Size = new System.Drawing.Size(106, 24);
            this.gcTimeIgnoringPacketlossDays.TabIndex = 8;
            InputValue9.Name = "Default";
            this.gcTimeIgnoringPacketlossDays.Values.Add(InputValue9);
            // 
            // Label28
            // 
            this.Label28.AutoSize = true;
            this.Label28.Font = new System.Drawing.Font("Arial", 9.75f);
            this.Label28.ForeColor = System.Drawing.Color.White;
            location315 = new System.Drawing.Point(326, 173);
            this.Label28.Location = location315;
            this.Label28.Name = "Label28";
            size315 = new System.Drawing.Size(36, 16);
            this.Label28.Size = size315;
            this.Label28.TabIndex = 15;
            this.Label28.Text = "mins";
            // 
            // Label39
            // 
            this.Label39.AutoSize = true;
            this.Label39.Font = new System.Drawing.Font("Arial", 9.75f);
            this.Label39.ForeColor = System.Drawing.Color.White;
            location315 = new System.Drawing.Point(385, 173);
            this.Label39.Location = location315;
            this.Label39.Name = "Label39";
            size315 = new System.Drawing.Size(57, 16);
            this.Label39.Size = size315;
            this.Label39.TabIndex = 16;
            this.Label39.Text = "seconds";
            // 
            // Label31
            // 
            this.Label31.AutoSize = true;
            this.Label31.Font = new System.Drawing.Font("Arial", 9.75f);
            this.Label31.ForeColor = System.Drawing.Color.White;
            location315 = new System.Drawing.Point(391, 60);
            this.Label31.Location = location315;
            this.Label31.Name = "Label31";
            size315 = new System.Drawing.Size(40, 16);
            this.Label31.Size = size315;
            this.Label31.TabIndex = 3;
            this.Label31.Text = "KBps";
            // 
            // Label35
            // 
            this.Label35.AutoSize = true;
            this.Label35.Font = new System.Drawing.Font("Arial", 9.75f);
            this.Label35.ForeColor = System.Drawing.Color.White;
            location315 = new System.Drawing.Point(24, 59);
            this.Label35.Location = location315;
            this.Label35.Name = "Label35";
            size315 = new System.Drawing.Size(122, 16);
            this.Label35.Size = size315;
            this.Label35.TabIndex = 1;
            this.Label35.Text = "Transfer Throughput";
            // 
            // gcThroughputIgnoringPacketlossKBps
            // 
            this.gcThroughputIgnoringPacketlossKBps.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.gcThroughputIgnoringPacketlossKBps.BackColor = System.Drawing.Color.CornflowerBlue;
            this.gcThroughputIgnoringPacketlossKBps.BackFrame.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            this.gcThroughputIgnoringPacketlossKBps.BackFrame.BackGradientType = Dundas.Gauges.WinControl.GradientType.TopBottom;
            this.gcThroughputIgnoringPacketlossKBps.BackFrame.BorderWidth = 2;
            this.gcThroughputIgnoringPacketlossKBps.BackFrame.FrameColor = System.Drawing.Color.Gray;
            this.gcThroughputIgnoringPacketlossKBps.BackFrame.FrameGradientEndColor = System.Drawing.Color.Black;
            this.gcThroughputIgnoringPacketlossKBps.BackFrame.FrameShape = Dundas.Gauges.WinControl.BackFrameShape.Rectangular;
            this.gcThroughputIgnoringPacketlossKBps.BackFrame.FrameStyle = Dundas.Gauges.WinControl.BackFrameStyle.Simple;
            this.gcThroughputIgnoringPacketlossKBps.BackFrame.FrameWidth = 0f;
            this.gcThroughputIgnoringPacketlossKBps.InternalBackgroundPaint = false;
            location315 = new System.Drawing.Point(153, 49);
            this.gcThroughputIgnoringPacketlossKBps.Location = location315;
            thickness = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.gcThroughputIgnoringPacketlossKBps.Margin = thickness;
            this.gcThroughputIgnoringPacketlossKBps.Name = "gcThroughputIgnoringPacketlossKBps";
            NumericIndicator14.BackColor = System.Drawing.Color.Transparent;
            NumericIndicator14.BackGradientEndColor = System.Drawing.Color.Gray;
            NumericIndicator14.BackGradientType = Dundas.Gauges.WinControl.GradientType.None;
            NumericIndicator14.BorderColor = System.Drawing.Color.Black;
            NumericIndicator14.BorderWidth = 0;
            NumericIndicator14.DecimalColor = System.Drawing.Color.White;
            NumericIndicator14.Decimals = 2;
            NumericIndicator14.DigitColor = System.Drawing.Color.White;
            NumericIndicator14.Digits = 10;
            NumericIndicator14.FormatString = "N";
            NumericIndicator14.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Mechanical;
            NumericIndicator14.LedDimColor = System.Drawing.Color.FromArgb(20, 0, 0, 0);
            NumericIndicator14.Location.X = 0f;
            NumericIndicator14.Location.Y = 0f;
            NumericIndicator14.Name = "Indicator1";
            NumericIndicator14.Parent = "";
            NumericIndicator14.ShowDecimalPoint = true;
            NumericIndicator14.ShowLeadingZeros = false;
            NumericIndicator14.Size.Height = 99f;
            NumericIndicator14.Size.Width = 99f;
            NumericIndicator14.Style = Dundas.Gauges.WinControl.NumericIndicatorStyle.Mechanical;
            NumericIndicator14.Value = 0;
            this.gcThroughputIgnoringPacketlossKBps.NumericIndicators.Add(NumericIndicator14);
            this.gcThroughputIgnoringPacketlossKBps.Size = new System.Drawing.Size(233, 35);
            this.gcThroughputIgnoringPacketlossKBps.TabIndex = 2;
            InputValue10.Name = "Default";
            this.gcThroughputIgnoringPacketlossKBps.Values.Add(InputValue10);
            // 
            // Label12
            // 
            this.Label12.AutoSize = true;
            this.Label12.Font = new System.Drawing.Font("Arial", 14.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.Label12.ForeColor = System.Drawing.Color.White;
            location315 = new System.Drawing.Point(257, 147);
            this.Label12.Location = location315;
            this.Label12.Name = "Label12";
            size315 = new System.Drawing.Size(17, 22);
            this.Label12.Size = size315;
            this.Label12.TabIndex = 9;
            this.Label12.Text = ":";
            // 
            // Label32
            // 
            this.Label32.AutoSize = true;
            this.Label32.Font = new System.Drawing.Font("Arial", 14.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.Label32.ForeColor = System.Drawing.Color.White;
            location315 = new System.Drawing.Point(316, 147);
            this.Label32.Location = location315;
            this.Label32.Name = "Label32";
            size315 = new System.Drawing.Size(17, 22);
            this.Label32.Size = size315;
            this.Label32.TabIndex = 100;
            this.Label32.Text = ":";
            // 
            // Label33
            // 
            this.Label33.AutoSize = true;
            this.Label33.Font = new System.Drawing.Font("Arial", 14.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.Label33.ForeColor = System.Drawing.Color.White;
            location315 = new System.Drawing.Point(375, 147);
            this.Label33.Location = location315;
            this.Label33.Name = "Label33";
            size315 = new System.Drawing.Size(17, 22);
            this.Label33.Size = size315;
            this.Label33.TabIndex = 101;
            this.Label33.Text = ":";
            // 
            // Label87
            // 
            this.Label87.AutoSize = true;
            this.Label87.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.Label87.ForeColor = System.Drawing.Color.White;
            location315 = new System.Drawing.Point(9, 22);
            this.Label87.Location = location315;
            thickness = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.Label87.Margin = thickness;
            this.Label87.Name = "Label87";
            size315 = new System.Drawing.Size(48, 16);
            this.Label87.Size = size315;
            this.Label87.TabIndex = 0;
            this.Label87.Text = "Step 6";
            // 
            // TabPage7
            // 
            this.TabPage7.BackColor = System.Drawing.Color.FromArgb(0, 103, 197);
            this.TabPage7.Controls.Add(this.gbStep7);
            location315 = new System.Drawing.Point(4, 22);
            this.TabPage7.Location = location315;
            this.TabPage7.Name = "TabPage7";
            thickness = new System.Windows.Forms.Padding(3, 3, 3, 3);
            this.TabPage7.Padding = thickness;
            size315 = new System.Drawing.Size(479, 503);
            this.TabPage7.Size = size315;
            this.TabPage7.TabIndex = 6;
            this.TabPage7.Text = "TabPage7";
            // 
            // gbStep7
            // 
            this.gbStep7.Controls.Add(this.GroupBox11);
            this.gbStep7.Controls.Add(this.Label71);
            this.gbStep7.Controls.Add(this.PictureBox1);
            this.gbStep7.Controls.Add(this.lblStep7);
            location315 = new System.Drawing.Point(2, 0);
            this.gbStep7.Location = location315;
            thickness = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.gbStep7.Margin = thickness;
            this.gbStep7.Name = "gbStep7";
            thickness = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.gbStep7.Padding = thickness;
            size315 = new System.Drawing.Size(472, 526);
            this.gbStep7.Size = size315;
            this.gbStep7.TabIndex = 0;
            this.gbStep7.TabStop = false;
            this.gbStep7.Visible = false;
            // 
            // GroupBox11
            // 
            this.GroupBox11.Controls.Add(this.clCopyToMyPortfolio);
            this.GroupBox11.Controls.Add(this.clNothingDiscardResults);
            location315 = new System.Drawing.Point(10, 262);
            this.GroupBox11.Location = location315;
            thickness = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.GroupBox11.Margin = thickness;
            this.GroupBox11.Name = "GroupBox11";
            thickness = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.GroupBox11.Padding = thickness;
            size315 = new System.Drawing.Size(453, 254);
            this.GroupBox11.Size = size315;
            this.GroupBox11.TabIndex = 2;
            this.GroupBox11.TabStop = false;
            this.GroupBox11.Visible = false;
            // 
            // clCopyToMyPortfolio
            // 
            this.clCopyToMyPortfolio.Font = new System.Drawing.Font("Arial", 9.75f);
            this.clCopyToMyPortfolio.ForeColor = System.Drawing.Color.White;
            this.clCopyToMyPortfolio.Image = (System.Drawing.Image)resources.GetObject("clCopyToMyPortfolio.Image");
            location315 = new System.Drawing.Point(10, 68);
            this.clCopyToMyPortfolio.Location = location315;
            thickness = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.clCopyToMyPortfolio.Margin = thickness;
            this.clCopyToMyPortfolio.Name = "clCopyToMyPortfolio";
            size315 = new System.Drawing.Size(164, 42);
            this.clCopyToMyPortfolio.Size = size315;
            this.clCopyToMyPortfolio.TabIndex = 0;
            this.clCopyToMyPortfolio.Text = "Copy to My Portfolio";
            this.clCopyToMyPortfolio.Visible = false;
            // 
            // clNothingDiscardResults
            // 
            this.clNothingDiscardResults.Font = new System.Drawing.Font("Arial", 9.75f);
            this.clNothingDiscardResults.ForeColor = System.Drawing.Color.White;
            this.clNothingDiscardResults.Image = (System.Drawing.Image)resources.GetObject("clNothingDiscardResults.Image");
            location315 = new System.Drawing.Point(10, 204);
            this.clNothingDiscardResults.Location = location315;
            thickness = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.clNothingDiscardResults.Margin = thickness;
            this.clNothingDiscardResults.Name = "clNothingDiscardResults";
            size315 = new System.Drawing.Size(194, 42);
            this.clNothingDiscardResults.Size = size315;
            this.clNothingDiscardResults.TabIndex = 1;
            this.clNothingDiscardResults.Text = "Nothing - Discard Results";
            // 
            // Label71
            // 
            this.Label71.AutoSize = true;
            this.Label71.Font = new System.Drawing.Font("Arial", 9.75f);
            this.Label71.ForeColor = System.Drawing.Color.White;
            location315 = new System.Drawing.Point(10, 239);
            this.Label71.Location = location315;
            thickness = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.Label71.Margin = thickness;
            this.Label71.Name = "Label71";
            size315 = new System.Drawing.Size(257, 16);
            this.Label71.Size = size315;
            this.Label71.TabIndex = 1;
            this.Label71.Text = "What would you like to do with the results?";
            this.Label71.Visible = false;
            // 
            // PictureBox1
            // 
            this.PictureBox1.Image = (System.Drawing.Image)resources.GetObject("PictureBox1.Image");
            location315 = new System.Drawing.Point(14, 73);
            this.PictureBox1.Location = location315;
            thickness = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.PictureBox1.Margin = thickness;
            this.PictureBox1.Name = "PictureBox1";
            size315 = new System.Drawing.Size(122, 102);
            this.PictureBox1.Size = size315;
            this.PictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PictureBox1.TabIndex = 15;
            this.PictureBox1.TabStop = false;
            // 
            // lblStep7
            // 
            this.lblStep7.AutoSize = true;
            this.lblStep7.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblStep7.ForeColor = System.Drawing.Color.White;
            location315 = new System.Drawing.Point(9, 22);
            this.lblStep7.Location = location315;
            thickness = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblStep7.Margin = thickness;
            this.lblStep7.Name = "lblStep7";
            size315 = new System.Drawing.Size(48, 16);
            this.lblStep7.Size = size315;
            this.lblStep7.TabIndex = 0;
            this.lblStep7.Text = "Step 7";
            // 
            // frmSnapCalcWizard
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.FromArgb(0, 103, 197);
            this.Controls.Add(this.TabControlWizard);
            this.Controls.Add(this.GroupBox7);
            this.Controls.Add(this.GroupBox9);
            this.Controls.Add(this.lblCapacityWizardStep);
            this.Name = "frmSnapCalcWizard";
            size315 = new System.Drawing.Size(794, 647);
            this.Size = size315;
            this.GroupBox7.ResumeLayout(false);
            this.GroupBox7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.pbTechnologySelectedCheckMark).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.pbNetCalculationCheckMark).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.pbNetworkTypeSelectedCheckMark).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.pbTransferSizeSelectedCheckMark).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.pbNetworkQualitySelectedCheckMark).EndInit();
            this.GroupBox9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.gcLinearCapacity).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.gcCapacity).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.pbStep2Help1).EndInit();
            this.TabControlWizard.ResumeLayout(false);
            this.TabPage1.ResumeLayout(false);
            this.gbStep1.ResumeLayout(false);
            this.gbStep1.PerformLayout();
            this.FlowLayoutPanel1.ResumeLayout(false);
            this.FlowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.pbStep1Help1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.pbMagicWand).EndInit();
            this.TabPage2.ResumeLayout(false);
            this.gbStep2.ResumeLayout(false);
            this.gbStep2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox10).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox5).EndInit();
            this.TabPage3.ResumeLayout(false);
            this.gbStep3.ResumeLayout(false);
            this.gbStep3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox8).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox7).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.nudConvertedMBps).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.nudConvertedKBps).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.nudStartingBandwidthMbps).EndInit();
            this.TabPage4.ResumeLayout(false);
            this.gbStep4.ResumeLayout(false);
            this.gbStep4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox11).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.pbFinalThroughput).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.pbWindowSize).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox2).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.nudLatencyPacketLossMBps).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.nudPacketLossPercent).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.nudLatencyMBps).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.nudNetworkLatencymsec).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.nudWindowSizeBytes).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.nudAvailableBandwidthPercent).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.nudEffectiveMBps).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.nudEffectiveKBps).EndInit();
            this.TabPage5.ResumeLayout(false);
            this.gbStep5.ResumeLayout(false);
            this.gbStep5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox9).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.pbTransferSize).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.nudNetTransferSize).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.nudChangeRatePerDayHrPerDay).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.nudReplicationFreqMin).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.nudDatasetSize).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.nudDailyRateOfChangePercent).EndInit();
            this.TabPage6.ResumeLayout(false);
            this.gbStep6.ResumeLayout(false);
            this.gbStep6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.TabControlAdv1).EndInit();
            this.TabControlAdv1.ResumeLayout(false);
            this.Results.ResumeLayout(false);
            this.Results.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.gcThroughputWithPacketlossMBps).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.gcTimeWithPacketlossMinutes).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.gcTimeWithPacketlossSeconds).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.gcTimeWithPacketlossHours).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.gcTimeWithPacketlossDays).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.gcThroughputWithPacketlossKBps).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.gcThroughputIgnoringPacketlossMBps).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.gcTimeIgnoringPacketlossMinutes).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.gcTimeIgnoringPacketlossSeconds).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.gcTimeIgnoringPacketlossHours).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.gcTimeIgnoringPacketlossDays).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.gcThroughputIgnoringPacketlossKBps).EndInit();
            this.TabPage7.ResumeLayout(false);
            this.gbStep7.ResumeLayout(false);
            this.gbStep7.PerformLayout();
            this.GroupBox11.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.PictureBox1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
