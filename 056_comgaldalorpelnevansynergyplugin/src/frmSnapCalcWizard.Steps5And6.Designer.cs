// Recovered implicit using directives
using System.ComponentModel;
using System.Diagnostics;

using System.Security.Cryptography;
using Syncfusion.Windows.Forms.Tools;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;

namespace com.galdalor.pelnevan.synergy.plugins.SnapCalcWizard
{
    public partial class frmSnapCalcWizard : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Decimal arrays are lo, mid, hi, flags: {1410065407, 2, 0, 0} is 9,999,999,999; {1, 0, 0,
        /// 131072} is 0.01.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSnapCalcWizard));
            Dundas.Gauges.WinControl.NumericIndicator NumericIndicator1 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.InputValue InputValue1 = new Dundas.Gauges.WinControl.InputValue();
            Dundas.Gauges.WinControl.NumericIndicator NumericIndicator2 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.InputValue InputValue2 = new Dundas.Gauges.WinControl.InputValue();
            Dundas.Gauges.WinControl.NumericIndicator NumericIndicator3 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.InputValue InputValue3 = new Dundas.Gauges.WinControl.InputValue();
            Dundas.Gauges.WinControl.NumericIndicator NumericIndicator4 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.InputValue InputValue4 = new Dundas.Gauges.WinControl.InputValue();
            Dundas.Gauges.WinControl.NumericIndicator NumericIndicator5 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.InputValue InputValue5 = new Dundas.Gauges.WinControl.InputValue();
            Dundas.Gauges.WinControl.NumericIndicator NumericIndicator6 = new Dundas.Gauges.WinControl.NumericIndicator();
            Dundas.Gauges.WinControl.InputValue InputValue6 = new Dundas.Gauges.WinControl.InputValue();
            nudWindowSizeBytes.Location = new System.Drawing.Point(159, 273);
            nudWindowSizeBytes.Margin = new System.Windows.Forms.Padding(2);
            nudWindowSizeBytes.Maximum = new decimal(new int[] { 1410065407, 2, 0, 0 });
            nudWindowSizeBytes.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
            nudWindowSizeBytes.Name = "nudWindowSizeBytes";
            nudWindowSizeBytes.Size = new System.Drawing.Size(121, 22);
            nudWindowSizeBytes.TabIndex = 17;
            nudWindowSizeBytes.ThousandsSeparator = true;
            nudWindowSizeBytes.Value = new decimal(new int[] { 1994752, 0, 0, 0 });
            // 
            // Label23
            //
            Label23.AutoSize = true;
            Label23.Font = new System.Drawing.Font("Arial", 9.75f);
            Label23.ForeColor = System.Drawing.Color.White;
            Label23.Location = new System.Drawing.Point(285, 138);
            Label23.Name = "Label23";
            Label23.Size = new System.Drawing.Size(97, 16);
            Label23.TabIndex = 5;
            Label23.Text = "Effective Speed";
            //
            // nudAvailableBandwidthPercent
            //
            nudAvailableBandwidthPercent.DecimalPlaces = 2;
            nudAvailableBandwidthPercent.Font = new System.Drawing.Font("Arial", 9.75f);
            nudAvailableBandwidthPercent.Location = new System.Drawing.Point(159, 97);
            nudAvailableBandwidthPercent.Margin = new System.Windows.Forms.Padding(2);
            nudAvailableBandwidthPercent.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            nudAvailableBandwidthPercent.Name = "nudAvailableBandwidthPercent";
            nudAvailableBandwidthPercent.Size = new System.Drawing.Size(121, 22);
            nudAvailableBandwidthPercent.TabIndex = 3;
            nudAvailableBandwidthPercent.Value = new decimal(new int[] { 100, 0, 0, 0 });
            //
            // nudEffectiveMBps
            //
            nudEffectiveMBps.DecimalPlaces = 2;
            nudEffectiveMBps.Enabled = false;
            nudEffectiveMBps.Font = new System.Drawing.Font("Arial", 9.75f);
            nudEffectiveMBps.Location = new System.Drawing.Point(288, 186);
            nudEffectiveMBps.Margin = new System.Windows.Forms.Padding(2);
            nudEffectiveMBps.Maximum = new decimal(new int[] { -728182909, 29103, 0, 0 });
            nudEffectiveMBps.Name = "nudEffectiveMBps";
            nudEffectiveMBps.Size = new System.Drawing.Size(137, 22);
            nudEffectiveMBps.TabIndex = 8;
            nudEffectiveMBps.ThousandsSeparator = true;
            //
            // Label8
            //
            Label8.AutoSize = true;
            Label8.Font = new System.Drawing.Font("Arial", 9.75f);
            Label8.ForeColor = System.Drawing.Color.White;
            Label8.Location = new System.Drawing.Point(285, 101);
            Label8.Name = "Label8";
            Label8.Size = new System.Drawing.Size(102, 16);
            Label8.TabIndex = 4;
            Label8.Text = "% (must be > 0)";
            //
            // Label38
            //
            Label38.AutoSize = true;
            Label38.Font = new System.Drawing.Font("Arial", 9.75f);
            Label38.ForeColor = System.Drawing.Color.White;
            Label38.Location = new System.Drawing.Point(429, 188);
            Label38.Name = "Label38";
            Label38.Size = new System.Drawing.Size(42, 16);
            Label38.TabIndex = 9;
            Label38.Text = "MBps";
            //
            // Label37
            //
            Label37.AutoSize = true;
            Label37.Font = new System.Drawing.Font("Arial", 9.75f);
            Label37.ForeColor = System.Drawing.Color.White;
            Label37.Location = new System.Drawing.Point(27, 99);
            Label37.Name = "Label37";
            Label37.Size = new System.Drawing.Size(123, 16);
            Label37.TabIndex = 2;
            Label37.Text = "Available Bandwidth";
            //
            // nudEffectiveKBps
            //
            nudEffectiveKBps.DecimalPlaces = 2;
            nudEffectiveKBps.Enabled = false;
            nudEffectiveKBps.Font = new System.Drawing.Font("Arial", 9.75f);
            nudEffectiveKBps.Location = new System.Drawing.Point(288, 156);
            nudEffectiveKBps.Margin = new System.Windows.Forms.Padding(2);
            nudEffectiveKBps.Maximum = new decimal(new int[] { -728182909, 29103, 0, 0 });
            nudEffectiveKBps.Name = "nudEffectiveKBps";
            nudEffectiveKBps.Size = new System.Drawing.Size(137, 22);
            nudEffectiveKBps.TabIndex = 6;
            nudEffectiveKBps.ThousandsSeparator = true;
            //
            // Label41
            //
            Label41.AutoSize = true;
            Label41.Font = new System.Drawing.Font("Arial", 9.75f);
            Label41.ForeColor = System.Drawing.Color.White;
            Label41.Location = new System.Drawing.Point(429, 158);
            Label41.Name = "Label41";
            Label41.Size = new System.Drawing.Size(40, 16);
            Label41.TabIndex = 7;
            Label41.Text = "KBps";
            //
            // Label78
            //
            Label78.AutoSize = true;
            Label78.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            Label78.ForeColor = System.Drawing.Color.White;
            Label78.Location = new System.Drawing.Point(9, 22);
            Label78.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            Label78.Name = "Label78";
            Label78.Size = new System.Drawing.Size(48, 16);
            Label78.TabIndex = 0;
            Label78.Text = "Step 4";
            //
            // Label79
            //
            Label79.AutoSize = true;
            Label79.Font = new System.Drawing.Font("Arial", 9.75f);
            Label79.ForeColor = System.Drawing.Color.White;
            Label79.Location = new System.Drawing.Point(10, 73);
            Label79.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            Label79.Name = "Label79";
            Label79.Size = new System.Drawing.Size(365, 16);
            Label79.TabIndex = 1;
            Label79.Text = "What percent of the bandwidth will be available for replication?";
            //
            // TabPage5
            //
            TabPage5.BackColor = System.Drawing.Color.FromArgb(0, 103, 197);
            TabPage5.Controls.Add(this.gbStep5);
            TabPage5.Location = new System.Drawing.Point(4, 22);
            TabPage5.Name = "TabPage5";
            TabPage5.Padding = new System.Windows.Forms.Padding(3);
            TabPage5.Size = new System.Drawing.Size(479, 503);
            TabPage5.TabIndex = 4;
            TabPage5.Text = "TabPage5";
            //
            // gbStep5
            //
            gbStep5.Controls.Add(this.PictureBox9);
            gbStep5.Controls.Add(this.pbTransferSize);
            gbStep5.Controls.Add(this.cbDataSetSizeUnitOfMeasure);
            gbStep5.Controls.Add(this.Label2);
            gbStep5.Controls.Add(this.nudNetTransferSize);
            gbStep5.Controls.Add(this.Label68);
            gbStep5.Controls.Add(this.Label19);
            gbStep5.Controls.Add(this.lblTransferSizeUnitOfMeasure);
            gbStep5.Controls.Add(this.nudChangeRatePerDayHrPerDay);
            gbStep5.Controls.Add(this.Label73);
            gbStep5.Controls.Add(this.nudReplicationFreqMin);
            gbStep5.Controls.Add(this.Label4);
            gbStep5.Controls.Add(this.nudDatasetSize);
            gbStep5.Controls.Add(this.Label7);
            gbStep5.Controls.Add(this.Label5);
            gbStep5.Controls.Add(this.Label11);
            gbStep5.Controls.Add(this.Label6);
            gbStep5.Controls.Add(this.Label10);
            gbStep5.Controls.Add(this.Label9);
            gbStep5.Controls.Add(this.nudDailyRateOfChangePercent);
            gbStep5.Location = new System.Drawing.Point(2, 0);
            gbStep5.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            gbStep5.Name = "gbStep5";
            gbStep5.Padding = new System.Windows.Forms.Padding(5, 4, 5, 4);
            gbStep5.Size = new System.Drawing.Size(472, 526);
            gbStep5.TabIndex = 0;
            gbStep5.TabStop = false;
            gbStep5.Visible = false;
            //
            // PictureBox9
            //
            PictureBox9.Image = (System.Drawing.Image)resources.GetObject("PictureBox9.Image");
            PictureBox9.Location = new System.Drawing.Point(432, 365);
            PictureBox9.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            PictureBox9.Name = "PictureBox9";
            PictureBox9.Size = new System.Drawing.Size(24, 24);
            PictureBox9.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            PictureBox9.TabIndex = 105;
            PictureBox9.TabStop = false;
            PictureBox9.Visible = false;
            //
            // pbTransferSize
            //
            pbTransferSize.Image = (System.Drawing.Image)resources.GetObject("pbTransferSize.Image");
            pbTransferSize.Location = new System.Drawing.Point(432, 178);
            pbTransferSize.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            pbTransferSize.Name = "pbTransferSize";
            pbTransferSize.Size = new System.Drawing.Size(24, 24);
            pbTransferSize.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            pbTransferSize.TabIndex = 93;
            pbTransferSize.TabStop = false;
            ToolTip1.SetToolTip(pbTransferSize, "How much data are you going to transfer?  Selecting MB, GB,\r\nor TB applies t" +
        "he following multiplier to your value:\r\n\r\nMB = 1x\r\nGB = 1024x\r\nTB = 1024" +
        "x1024");
            //
            // cbDataSetSizeUnitOfMeasure
            //
            cbDataSetSizeUnitOfMeasure.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cbDataSetSizeUnitOfMeasure.Font = new System.Drawing.Font("Arial", 9.75f);
            cbDataSetSizeUnitOfMeasure.FormattingEnabled = true;
            cbDataSetSizeUnitOfMeasure.Location = new System.Drawing.Point(300, 199);
            cbDataSetSizeUnitOfMeasure.Name = "cbDataSetSizeUnitOfMeasure";
            cbDataSetSizeUnitOfMeasure.Size = new System.Drawing.Size(74, 24);
            cbDataSetSizeUnitOfMeasure.TabIndex = 5;
            //
            // Label2
            //
            Label2.Font = new System.Drawing.Font("Arial", 9.75f);
            Label2.ForeColor = System.Drawing.Color.White;
            Label2.Location = new System.Drawing.Point(9, 178);
            Label2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            Label2.Name = "Label2";
            Label2.Size = new System.Drawing.Size(209, 18);
            Label2.TabIndex = 2;
            Label2.Text = "Calculate Transfer Size (Payload) (I)";
            //
            // nudNetTransferSize
            //
            nudNetTransferSize.DecimalPlaces = 2;
            nudNetTransferSize.Enabled = false;
            nudNetTransferSize.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            nudNetTransferSize.Location = new System.Drawing.Point(187, 366);
            nudNetTransferSize.Margin = new System.Windows.Forms.Padding(2);
            nudNetTransferSize.Maximum = new decimal(new int[] { 1410065407, 2, 0, 0 });
            nudNetTransferSize.Name = "nudNetTransferSize";
            nudNetTransferSize.Size = new System.Drawing.Size(105, 21);
            nudNetTransferSize.TabIndex = 17;
            //
            // Label68
            //
            Label68.AutoSize = true;
            Label68.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            Label68.ForeColor = System.Drawing.Color.White;
            Label68.Location = new System.Drawing.Point(9, 22);
            Label68.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            Label68.Name = "Label68";
            Label68.Size = new System.Drawing.Size(48, 16);
            Label68.TabIndex = 0;
            Label68.Text = "Step 5";
            //
            // Label19
            //
            Label19.AutoSize = true;
            Label19.Font = new System.Drawing.Font("Arial", 9.75f);
            Label19.ForeColor = System.Drawing.Color.White;
            Label19.Location = new System.Drawing.Point(39, 368);
            Label19.Name = "Label19";
            Label19.Size = new System.Drawing.Size(108, 16);
            Label19.TabIndex = 16;
            Label19.Text = "Net Transfer Size";
            //
            // lblTransferSizeUnitOfMeasure
            //
            lblTransferSizeUnitOfMeasure.AutoSize = true;
            lblTransferSizeUnitOfMeasure.Font = new System.Drawing.Font("Arial", 9.75f);
            lblTransferSizeUnitOfMeasure.ForeColor = System.Drawing.Color.White;
            lblTransferSizeUnitOfMeasure.Location = new System.Drawing.Point(297, 368);
            lblTransferSizeUnitOfMeasure.Name = "lblTransferSizeUnitOfMeasure";
            lblTransferSizeUnitOfMeasure.Size = new System.Drawing.Size(28, 16);
            lblTransferSizeUnitOfMeasure.TabIndex = 18;
            lblTransferSizeUnitOfMeasure.Text = "MB";
            //
            // nudChangeRatePerDayHrPerDay
            //
            nudChangeRatePerDayHrPerDay.DecimalPlaces = 2;
            nudChangeRatePerDayHrPerDay.Enabled = false;
            nudChangeRatePerDayHrPerDay.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            nudChangeRatePerDayHrPerDay.Location = new System.Drawing.Point(187, 274);
            nudChangeRatePerDayHrPerDay.Margin = new System.Windows.Forms.Padding(2);
            nudChangeRatePerDayHrPerDay.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            nudChangeRatePerDayHrPerDay.Name = "nudChangeRatePerDayHrPerDay";
            nudChangeRatePerDayHrPerDay.Size = new System.Drawing.Size(105, 21);
            nudChangeRatePerDayHrPerDay.TabIndex = 13;
            //
            // Label73
            //
            Label73.AutoSize = true;
            Label73.Font = new System.Drawing.Font("Arial", 9.75f);
            Label73.ForeColor = System.Drawing.Color.White;
            Label73.Location = new System.Drawing.Point(10, 73);
            Label73.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            Label73.Name = "Label73";
            Label73.Size = new System.Drawing.Size(383, 16);
            Label73.TabIndex = 1;
            Label73.Text = "How much data do you need to move from source to destination?";
            //
            // nudReplicationFreqMin
            //
            nudReplicationFreqMin.DecimalPlaces = 2;
            nudReplicationFreqMin.Enabled = false;
            nudReplicationFreqMin.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            nudReplicationFreqMin.Location = new System.Drawing.Point(187, 226);
            nudReplicationFreqMin.Margin = new System.Windows.Forms.Padding(2);
            nudReplicationFreqMin.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            nudReplicationFreqMin.Name = "nudReplicationFreqMin";
            nudReplicationFreqMin.Size = new System.Drawing.Size(105, 21);
            nudReplicationFreqMin.TabIndex = 7;
            //
            // Label4
            //
            Label4.AutoSize = true;
            Label4.Font = new System.Drawing.Font("Arial", 9.75f);
            Label4.ForeColor = System.Drawing.Color.White;
            Label4.Location = new System.Drawing.Point(39, 204);
            Label4.Name = "Label4";
            Label4.Size = new System.Drawing.Size(83, 16);
            Label4.TabIndex = 3;
            Label4.Text = "Dataset Size";
            //
            // nudDatasetSize
            //
            nudDatasetSize.DecimalPlaces = 2;
            nudDatasetSize.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            nudDatasetSize.Location = new System.Drawing.Point(187, 202);
            nudDatasetSize.Margin = new System.Windows.Forms.Padding(2);
            nudDatasetSize.Maximum = new decimal(new int[] { 1410065407, 2, 0, 0 });
            nudDatasetSize.Name = "nudDatasetSize";
            nudDatasetSize.Size = new System.Drawing.Size(105, 21);
            nudDatasetSize.TabIndex = 4;
            nudDatasetSize.Value = new decimal(new int[] { 450, 0, 0, 0 });
            //
            // Label7
            //
            Label7.AutoSize = true;
            Label7.Font = new System.Drawing.Font("Arial", 9.75f);
            Label7.ForeColor = System.Drawing.Color.Silver;
            Label7.Location = new System.Drawing.Point(39, 252);
            Label7.Name = "Label7";
            Label7.Size = new System.Drawing.Size(97, 16);
            Label7.TabIndex = 9;
            Label7.Text = "Rate of Change";
            //
            // Label5
            //
            Label5.AutoSize = true;
            Label5.Font = new System.Drawing.Font("Arial", 9.75f);
            Label5.ForeColor = System.Drawing.Color.Silver;
            Label5.Location = new System.Drawing.Point(39, 228);
            Label5.Name = "Label5";
            Label5.Size = new System.Drawing.Size(137, 16);
            Label5.TabIndex = 6;
            Label5.Text = "Replication Frequency";
            //
            // Label11
            //
            Label11.AutoSize = true;
            Label11.Font = new System.Drawing.Font("Arial", 9.75f);
            Label11.ForeColor = System.Drawing.Color.Silver;
            Label11.Location = new System.Drawing.Point(297, 252);
            Label11.Name = "Label11";
            Label11.Size = new System.Drawing.Size(45, 16);
            Label11.TabIndex = 11;
            Label11.Text = "%/day";
            //
            // Label6
            //
            Label6.AutoSize = true;
            Label6.Font = new System.Drawing.Font("Arial", 9.75f);
            Label6.ForeColor = System.Drawing.Color.Silver;
            Label6.Location = new System.Drawing.Point(39, 276);
            Label6.Name = "Label6";
            Label6.Size = new System.Drawing.Size(132, 16);
            Label6.TabIndex = 12;
            Label6.Text = "Change Rate per Day";
            //
            // Label10
            //
            Label10.AutoSize = true;
            Label10.Font = new System.Drawing.Font("Arial", 9.75f);
            Label10.ForeColor = System.Drawing.Color.Silver;
            Label10.Location = new System.Drawing.Point(297, 276);
            Label10.Name = "Label10";
            Label10.Size = new System.Drawing.Size(44, 16);
            Label10.TabIndex = 14;
            Label10.Text = "hr/day";
            //
            // Label9
            //
            Label9.AutoSize = true;
            Label9.Font = new System.Drawing.Font("Arial", 9.75f);
            Label9.ForeColor = System.Drawing.Color.Silver;
            Label9.Location = new System.Drawing.Point(297, 228);
            Label9.Name = "Label9";
            Label9.Size = new System.Drawing.Size(29, 16);
            Label9.TabIndex = 8;
            Label9.Text = "min";
            //
            // nudDailyRateOfChangePercent
            //
            nudDailyRateOfChangePercent.DecimalPlaces = 2;
            nudDailyRateOfChangePercent.Enabled = false;
            nudDailyRateOfChangePercent.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            nudDailyRateOfChangePercent.Location = new System.Drawing.Point(187, 250);
            nudDailyRateOfChangePercent.Margin = new System.Windows.Forms.Padding(2);
            nudDailyRateOfChangePercent.Name = "nudDailyRateOfChangePercent";
            nudDailyRateOfChangePercent.Size = new System.Drawing.Size(105, 21);
            nudDailyRateOfChangePercent.TabIndex = 10;
            //
            // TabPage6
            //
            TabPage6.BackColor = System.Drawing.Color.FromArgb(0, 103, 197);
            TabPage6.Controls.Add(this.gbStep6);
            TabPage6.Location = new System.Drawing.Point(4, 22);
            TabPage6.Name = "TabPage6";
            TabPage6.Padding = new System.Windows.Forms.Padding(3);
            TabPage6.Size = new System.Drawing.Size(479, 503);
            TabPage6.TabIndex = 5;
            TabPage6.Text = "TabPage6";
            //
            // gbStep6
            //
            gbStep6.Controls.Add(this.TabControlAdv1);
            gbStep6.Controls.Add(this.Label87);
            gbStep6.Location = new System.Drawing.Point(2, 0);
            gbStep6.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            gbStep6.Name = "gbStep6";
            gbStep6.Padding = new System.Windows.Forms.Padding(5, 4, 5, 4);
            gbStep6.Size = new System.Drawing.Size(472, 526);
            gbStep6.TabIndex = 0;
            gbStep6.TabStop = false;
            gbStep6.Visible = false;
            //
            // TabControlAdv1
            //
            this.TabControlAdv1.Controls.Add(this.Results);
            this.TabControlAdv1.FixedSingleBorderColor = System.Drawing.Color.White;
            this.TabControlAdv1.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.TabControlAdv1.Location = new System.Drawing.Point(10, 41);
            this.TabControlAdv1.Name = "TabControlAdv1";
            this.TabControlAdv1.Size = new System.Drawing.Size(452, 477);
            this.TabControlAdv1.TabIndex = 1;
            //
            // Results
            //
            Results.Controls.Add(this.gcThroughputWithPacketlossMBps);
            Results.Controls.Add(this.lblThroughputWithLatencyAndPacketLoss);
            Results.Controls.Add(this.Label47);
            Results.Controls.Add(this.Label49);
            Results.Controls.Add(this.Label50);
            Results.Controls.Add(this.Label51);
            Results.Controls.Add(this.gcTimeWithPacketlossMinutes);
            Results.Controls.Add(this.gcTimeWithPacketlossSeconds);
            Results.Controls.Add(this.Label52);
            Results.Controls.Add(this.gcTimeWithPacketlossHours);
            Results.Controls.Add(this.gcTimeWithPacketlossDays);
            Results.Controls.Add(this.Label53);
            Results.Controls.Add(this.Label54);
            Results.Controls.Add(this.Label72);
            Results.Controls.Add(this.Label74);
            Results.Controls.Add(this.gcThroughputWithPacketlossKBps);
            Results.Controls.Add(this.Label76);
            Results.Controls.Add(this.Label77);
            Results.Controls.Add(this.Label80);
            Results.Controls.Add(this.gcThroughputIgnoringPacketlossMBps);
            Results.Controls.Add(this.Label75);
            Results.Controls.Add(this.Label44);
            Results.Controls.Add(this.Label48);
            Results.Controls.Add(this.Label1);
            Results.Controls.Add(this.Label29);
            Results.Controls.Add(this.gcTimeIgnoringPacketlossMinutes);
            Results.Controls.Add(this.gcTimeIgnoringPacketlossSeconds);
            Results.Controls.Add(this.lblTransferTimeDays);
            Results.Controls.Add(this.gcTimeIgnoringPacketlossHours);
            Results.Controls.Add(this.gcTimeIgnoringPacketlossDays);
            Results.Controls.Add(this.Label28);
            Results.Controls.Add(this.Label39);
            Results.Controls.Add(this.Label31);
            Results.Controls.Add(this.Label35);
            Results.Controls.Add(this.gcThroughputIgnoringPacketlossKBps);
            Results.Controls.Add(this.Label12);
            Results.Controls.Add(this.Label32);
            Results.Controls.Add(this.Label33);
            Results.Location = new System.Drawing.Point(1, 27);
            Results.Name = "Results";
            Results.Size = new System.Drawing.Size(449, 448);
            Results.TabForeColor = System.Drawing.Color.White;
            Results.TabIndex = 1;
            Results.Text = "Results";
            Results.ThemesEnabled = false;
            //
            // gcThroughputWithPacketlossMBps
            //
            gcThroughputWithPacketlossMBps.Anchor = (System.Windows.Forms.AnchorStyles)System.Windows.Forms.AnchorStyles.Left;
            gcThroughputWithPacketlossMBps.BackColor = System.Drawing.Color.CornflowerBlue;
            gcThroughputWithPacketlossMBps.BackFrame.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            gcThroughputWithPacketlossMBps.BackFrame.BackGradientType = Dundas.Gauges.WinControl.GradientType.TopBottom;
            gcThroughputWithPacketlossMBps.BackFrame.BorderWidth = 2;
            gcThroughputWithPacketlossMBps.BackFrame.FrameColor = System.Drawing.Color.Gray;
            gcThroughputWithPacketlossMBps.BackFrame.FrameGradientEndColor = System.Drawing.Color.Black;
            gcThroughputWithPacketlossMBps.BackFrame.FrameShape = Dundas.Gauges.WinControl.BackFrameShape.Rectangular;
            gcThroughputWithPacketlossMBps.BackFrame.FrameStyle = Dundas.Gauges.WinControl.BackFrameStyle.Simple;
            gcThroughputWithPacketlossMBps.BackFrame.FrameWidth = 0.0f;
            gcThroughputWithPacketlossMBps.InternalBackgroundPaint = false;
            gcThroughputWithPacketlossMBps.Location = new System.Drawing.Point(153, 315);
            gcThroughputWithPacketlossMBps.Margin = new System.Windows.Forms.Padding(2);
            gcThroughputWithPacketlossMBps.Name = "gcThroughputWithPacketlossMBps";
            NumericIndicator1.BackColor = System.Drawing.Color.Transparent;
            NumericIndicator1.BackGradientEndColor = System.Drawing.Color.Gray;
            NumericIndicator1.BackGradientType = Dundas.Gauges.WinControl.GradientType.NoGradient;
            NumericIndicator1.BorderColor = System.Drawing.Color.Black;
            NumericIndicator1.BorderWidth = 0;
            NumericIndicator1.DecimalColor = System.Drawing.Color.White;
            NumericIndicator1.Decimals = 2;
            NumericIndicator1.DigitColor = System.Drawing.Color.White;
            NumericIndicator1.Digits = 10;
            NumericIndicator1.FormatString = "N";
            NumericIndicator1.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Mechanical;
            NumericIndicator1.LedDimColor = System.Drawing.Color.FromArgb(20, 0, 0, 0);
            NumericIndicator1.Location.X = 0.0f;
            NumericIndicator1.Location.Y = 0.0f;
            NumericIndicator1.Name = "Indicator1";
            NumericIndicator1.Parent = "";
            NumericIndicator1.ShowDecimalPoint = true;
            NumericIndicator1.ShowLeadingZeros = false;
            NumericIndicator1.Size.Height = 99.0f;
            NumericIndicator1.Size.Width = 99.0f;
            NumericIndicator1.Style = Dundas.Gauges.WinControl.NumericIndicatorStyle.Mechanical;
            NumericIndicator1.Value = 0.0d;
            gcThroughputWithPacketlossMBps.NumericIndicators.Add(NumericIndicator1);
            gcThroughputWithPacketlossMBps.Size = new System.Drawing.Size(233, 35);
            gcThroughputWithPacketlossMBps.TabIndex = 23;
            InputValue1.Name = "Default";
            gcThroughputWithPacketlossMBps.Values.Add(InputValue1);
            //
            // lblThroughputWithLatencyAndPacketLoss
            //
            lblThroughputWithLatencyAndPacketLoss.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            lblThroughputWithLatencyAndPacketLoss.ForeColor = System.Drawing.Color.White;
            lblThroughputWithLatencyAndPacketLoss.Location = new System.Drawing.Point(8, 246);
            lblThroughputWithLatencyAndPacketLoss.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            lblThroughputWithLatencyAndPacketLoss.Name = "lblThroughputWithLatencyAndPacketLoss";
            lblThroughputWithLatencyAndPacketLoss.Size = new System.Drawing.Size(378, 18);
            lblThroughputWithLatencyAndPacketLoss.TabIndex = 18;
            lblThroughputWithLatencyAndPacketLoss.Text = "Throughput with Latency and Packetloss";
            //
            // Label47
            //
            Label47.AutoSize = true;
            Label47.Font = new System.Drawing.Font("Arial", 9.75f);
            Label47.ForeColor = System.Drawing.Color.White;
            Label47.Location = new System.Drawing.Point(24, 325);
            Label47.Name = "Label47";
            Label47.Size = new System.Drawing.Size(122, 16);
            Label47.TabIndex = 22;
            Label47.Text = "Transfer Throughput";
            //
            // Label49
            //
            Label49.AutoSize = true;
            Label49.Font = new System.Drawing.Font("Arial", 9.75f);
            Label49.ForeColor = System.Drawing.Color.White;
            Label49.Location = new System.Drawing.Point(391, 325);
            Label49.Name = "Label49";
            Label49.Size = new System.Drawing.Size(42, 16);
            Label49.TabIndex = 24;
            Label49.Text = "MBps";
            //
            // Label50
            //
            Label50.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            Label50.ForeColor = System.Drawing.Color.White;
            Label50.Location = new System.Drawing.Point(24, 379);
            Label50.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            Label50.Name = "Label50";
            Label50.Size = new System.Drawing.Size(121, 18);
            Label50.TabIndex = 25;
            Label50.Text = "Transfer Time";
            //
            // Label51
            //
            Label51.AutoSize = true;
            Label51.Font = new System.Drawing.Font("Arial", 9.75f);
            Label51.ForeColor = System.Drawing.Color.White;
            Label51.Location = new System.Drawing.Point(274, 400);
            Label51.Name = "Label51";
            Label51.Size = new System.Drawing.Size(40, 16);
            Label51.TabIndex = 32;
            Label51.Text = "hours";
            //
            // gcTimeWithPacketlossMinutes
            //
            gcTimeWithPacketlossMinutes.Anchor = (System.Windows.Forms.AnchorStyles)System.Windows.Forms.AnchorStyles.Left;
            gcTimeWithPacketlossMinutes.BackColor = System.Drawing.Color.CornflowerBlue;
            gcTimeWithPacketlossMinutes.BackFrame.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            gcTimeWithPacketlossMinutes.BackFrame.BackGradientType = Dundas.Gauges.WinControl.GradientType.TopBottom;
            gcTimeWithPacketlossMinutes.BackFrame.BorderWidth = 2;
            gcTimeWithPacketlossMinutes.BackFrame.FrameColor = System.Drawing.Color.Gray;
            gcTimeWithPacketlossMinutes.BackFrame.FrameGradientEndColor = System.Drawing.Color.Black;
            gcTimeWithPacketlossMinutes.BackFrame.FrameShape = Dundas.Gauges.WinControl.BackFrameShape.Rectangular;
            gcTimeWithPacketlossMinutes.BackFrame.FrameStyle = Dundas.Gauges.WinControl.BackFrameStyle.Simple;
            gcTimeWithPacketlossMinutes.BackFrame.FrameWidth = 0.0f;
            gcTimeWithPacketlossMinutes.InternalBackgroundPaint = false;
            gcTimeWithPacketlossMinutes.Location = new System.Drawing.Point(329, 374);
            gcTimeWithPacketlossMinutes.Margin = new System.Windows.Forms.Padding(2);
            gcTimeWithPacketlossMinutes.Name = "gcTimeWithPacketlossMinutes";
            NumericIndicator2.BackColor = System.Drawing.Color.Transparent;
            NumericIndicator2.BackGradientEndColor = System.Drawing.Color.Gray;
            NumericIndicator2.BackGradientType = Dundas.Gauges.WinControl.GradientType.NoGradient;
            NumericIndicator2.BorderColor = System.Drawing.Color.Black;
            NumericIndicator2.BorderWidth = 0;
            NumericIndicator2.DecimalColor = System.Drawing.Color.White;
            NumericIndicator2.Decimals = 0;
            NumericIndicator2.DigitColor = System.Drawing.Color.White;
            NumericIndicator2.Digits = 2;
            NumericIndicator2.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Mechanical;
            NumericIndicator2.LedDimColor = System.Drawing.Color.FromArgb(20, 0, 0, 0);
            NumericIndicator2.Location.X = 0.0f;
            NumericIndicator2.Location.Y = 0.0f;
            NumericIndicator2.Name = "Indicator1";
            NumericIndicator2.Parent = "";
            NumericIndicator2.ShowDecimalPoint = true;
            NumericIndicator2.ShowLeadingZeros = false;
            NumericIndicator2.Size.Height = 99.0f;
            NumericIndicator2.Size.Width = 99.0f;
            NumericIndicator2.Style = Dundas.Gauges.WinControl.NumericIndicatorStyle.Mechanical;
            NumericIndicator2.Value = 0.0d;
            gcTimeWithPacketlossMinutes.NumericIndicators.Add(NumericIndicator2);
            gcTimeWithPacketlossMinutes.Size = new System.Drawing.Size(48, 24);
            gcTimeWithPacketlossMinutes.TabIndex = 29;
            InputValue2.Name = "Default";
            gcTimeWithPacketlossMinutes.Values.Add(InputValue2);
            //
            // gcTimeWithPacketlossSeconds
            //
            gcTimeWithPacketlossSeconds.Anchor = (System.Windows.Forms.AnchorStyles)System.Windows.Forms.AnchorStyles.Left;
            gcTimeWithPacketlossSeconds.BackColor = System.Drawing.Color.CornflowerBlue;
            gcTimeWithPacketlossSeconds.BackFrame.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            gcTimeWithPacketlossSeconds.BackFrame.BackGradientType = Dundas.Gauges.WinControl.GradientType.TopBottom;
            gcTimeWithPacketlossSeconds.BackFrame.BorderWidth = 2;
            gcTimeWithPacketlossSeconds.BackFrame.FrameColor = System.Drawing.Color.Gray;
            gcTimeWithPacketlossSeconds.BackFrame.FrameGradientEndColor = System.Drawing.Color.Black;
            gcTimeWithPacketlossSeconds.BackFrame.FrameShape = Dundas.Gauges.WinControl.BackFrameShape.Rectangular;
            gcTimeWithPacketlossSeconds.BackFrame.FrameStyle = Dundas.Gauges.WinControl.BackFrameStyle.Simple;
            gcTimeWithPacketlossSeconds.BackFrame.FrameWidth = 0.0f;
            gcTimeWithPacketlossSeconds.InternalBackgroundPaint = false;
            gcTimeWithPacketlossSeconds.Location = new System.Drawing.Point(388, 374);
            gcTimeWithPacketlossSeconds.Margin = new System.Windows.Forms.Padding(2);
            gcTimeWithPacketlossSeconds.Name = "gcTimeWithPacketlossSeconds";
            NumericIndicator3.BackColor = System.Drawing.Color.Transparent;
            NumericIndicator3.BackGradientEndColor = System.Drawing.Color.Gray;
            NumericIndicator3.BackGradientType = Dundas.Gauges.WinControl.GradientType.NoGradient;
            NumericIndicator3.BorderColor = System.Drawing.Color.Black;
            NumericIndicator3.BorderWidth = 0;
            NumericIndicator3.DecimalColor = System.Drawing.Color.White;
            NumericIndicator3.Decimals = 0;
            NumericIndicator3.DigitColor = System.Drawing.Color.White;
            NumericIndicator3.Digits = 2;
            NumericIndicator3.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Mechanical;
            NumericIndicator3.LedDimColor = System.Drawing.Color.FromArgb(20, 0, 0, 0);
            NumericIndicator3.Location.X = 0.0f;
            NumericIndicator3.Location.Y = 0.0f;
            NumericIndicator3.Name = "Indicator1";
            NumericIndicator3.Parent = "";
            NumericIndicator3.ShowDecimalPoint = true;
            NumericIndicator3.ShowLeadingZeros = false;
            NumericIndicator3.Size.Height = 99.0f;
            NumericIndicator3.Size.Width = 99.0f;
            NumericIndicator3.Style = Dundas.Gauges.WinControl.NumericIndicatorStyle.Mechanical;
            NumericIndicator3.Value = 0.0d;
            gcTimeWithPacketlossSeconds.NumericIndicators.Add(NumericIndicator3);
            gcTimeWithPacketlossSeconds.Size = new System.Drawing.Size(48, 24);
            gcTimeWithPacketlossSeconds.TabIndex = 30;
            InputValue3.Name = "Default";
            gcTimeWithPacketlossSeconds.Values.Add(InputValue3);
            //
            // Label52
            //
            Label52.AutoSize = true;
            Label52.Font = new System.Drawing.Font("Arial", 9.75f);
            Label52.ForeColor = System.Drawing.Color.White;
            Label52.Location = new System.Drawing.Point(218, 400);
            Label52.Name = "Label52";
            Label52.Size = new System.Drawing.Size(36, 16);
            Label52.TabIndex = 31;
            Label52.Text = "days";
            //
            // gcTimeWithPacketlossHours
            //
            gcTimeWithPacketlossHours.Anchor = (System.Windows.Forms.AnchorStyles)System.Windows.Forms.AnchorStyles.Left;
            gcTimeWithPacketlossHours.BackColor = System.Drawing.Color.CornflowerBlue;
            gcTimeWithPacketlossHours.BackFrame.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            gcTimeWithPacketlossHours.BackFrame.BackGradientType = Dundas.Gauges.WinControl.GradientType.TopBottom;
            gcTimeWithPacketlossHours.BackFrame.BorderWidth = 2;
            gcTimeWithPacketlossHours.BackFrame.FrameColor = System.Drawing.Color.Gray;
            gcTimeWithPacketlossHours.BackFrame.FrameGradientEndColor = System.Drawing.Color.Black;
            gcTimeWithPacketlossHours.BackFrame.FrameShape = Dundas.Gauges.WinControl.BackFrameShape.Rectangular;
            gcTimeWithPacketlossHours.BackFrame.FrameStyle = Dundas.Gauges.WinControl.BackFrameStyle.Simple;
            gcTimeWithPacketlossHours.BackFrame.FrameWidth = 0.0f;
            gcTimeWithPacketlossHours.InternalBackgroundPaint = false;
            gcTimeWithPacketlossHours.Location = new System.Drawing.Point(270, 374);
            gcTimeWithPacketlossHours.Margin = new System.Windows.Forms.Padding(2);
            gcTimeWithPacketlossHours.Name = "gcTimeWithPacketlossHours";
            NumericIndicator4.BackColor = System.Drawing.Color.Transparent;
            NumericIndicator4.BackGradientEndColor = System.Drawing.Color.Gray;
            NumericIndicator4.BackGradientType = Dundas.Gauges.WinControl.GradientType.NoGradient;
            NumericIndicator4.BorderColor = System.Drawing.Color.Black;
            NumericIndicator4.BorderWidth = 0;
            NumericIndicator4.DecimalColor = System.Drawing.Color.White;
            NumericIndicator4.Decimals = 0;
            NumericIndicator4.DigitColor = System.Drawing.Color.White;
            NumericIndicator4.Digits = 2;
            NumericIndicator4.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Mechanical;
            NumericIndicator4.LedDimColor = System.Drawing.Color.FromArgb(20, 0, 0, 0);
            NumericIndicator4.Location.X = 0.0f;
            NumericIndicator4.Location.Y = 0.0f;
            NumericIndicator4.Name = "Indicator1";
            NumericIndicator4.Parent = "";
            NumericIndicator4.ShowDecimalPoint = true;
            NumericIndicator4.ShowLeadingZeros = false;
            NumericIndicator4.Size.Height = 99.0f;
            NumericIndicator4.Size.Width = 99.0f;
            NumericIndicator4.Style = Dundas.Gauges.WinControl.NumericIndicatorStyle.Mechanical;
            NumericIndicator4.Value = 0.0d;
            gcTimeWithPacketlossHours.NumericIndicators.Add(NumericIndicator4);
            gcTimeWithPacketlossHours.Size = new System.Drawing.Size(48, 24);
            gcTimeWithPacketlossHours.TabIndex = 28;
            InputValue4.Name = "Default";
            gcTimeWithPacketlossHours.Values.Add(InputValue4);
            //
            // gcTimeWithPacketlossDays
            //
            gcTimeWithPacketlossDays.Anchor = (System.Windows.Forms.AnchorStyles)System.Windows.Forms.AnchorStyles.Left;
            gcTimeWithPacketlossDays.BackColor = System.Drawing.Color.CornflowerBlue;
            gcTimeWithPacketlossDays.BackFrame.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            gcTimeWithPacketlossDays.BackFrame.BackGradientType = Dundas.Gauges.WinControl.GradientType.TopBottom;
            gcTimeWithPacketlossDays.BackFrame.BorderWidth = 2;
            gcTimeWithPacketlossDays.BackFrame.FrameColor = System.Drawing.Color.Gray;
            gcTimeWithPacketlossDays.BackFrame.FrameGradientEndColor = System.Drawing.Color.Black;
            gcTimeWithPacketlossDays.BackFrame.FrameShape = Dundas.Gauges.WinControl.BackFrameShape.Rectangular;
            gcTimeWithPacketlossDays.BackFrame.FrameStyle = Dundas.Gauges.WinControl.BackFrameStyle.Simple;
            gcTimeWithPacketlossDays.BackFrame.FrameWidth = 0.0f;
            gcTimeWithPacketlossDays.InternalBackgroundPaint = false;
            gcTimeWithPacketlossDays.Location = new System.Drawing.Point(153, 374);
            gcTimeWithPacketlossDays.Margin = new System.Windows.Forms.Padding(2);
            gcTimeWithPacketlossDays.Name = "gcTimeWithPacketlossDays";
            NumericIndicator5.BackColor = System.Drawing.Color.Transparent;
            NumericIndicator5.BackGradientEndColor = System.Drawing.Color.Gray;
            NumericIndicator5.BackGradientType = Dundas.Gauges.WinControl.GradientType.NoGradient;
            NumericIndicator5.BorderColor = System.Drawing.Color.Black;
            NumericIndicator5.BorderWidth = 0;
            NumericIndicator5.DecimalColor = System.Drawing.Color.White;
            NumericIndicator5.Decimals = 0;
            NumericIndicator5.DigitColor = System.Drawing.Color.White;
            NumericIndicator5.Digits = 9;
            NumericIndicator5.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Mechanical;
            NumericIndicator5.LedDimColor = System.Drawing.Color.FromArgb(20, 0, 0, 0);
            NumericIndicator5.Location.X = 0.0f;
            NumericIndicator5.Location.Y = 0.0f;
            NumericIndicator5.Name = "Indicator1";
            NumericIndicator5.Parent = "";
            NumericIndicator5.ShowDecimalPoint = true;
            NumericIndicator5.ShowLeadingZeros = false;
            NumericIndicator5.Size.Height = 99.0f;
            NumericIndicator5.Size.Width = 99.0f;
            NumericIndicator5.Style = Dundas.Gauges.WinControl.NumericIndicatorStyle.Mechanical;
            NumericIndicator5.Value = 0.0d;
            gcTimeWithPacketlossDays.NumericIndicators.Add(NumericIndicator5);
            gcTimeWithPacketlossDays.Size = new System.Drawing.Size(106, 24);
            gcTimeWithPacketlossDays.TabIndex = 26;
            InputValue5.Name = "Default";
            gcTimeWithPacketlossDays.Values.Add(InputValue5);
            //
            // Label53
            //
            Label53.AutoSize = true;
            Label53.Font = new System.Drawing.Font("Arial", 9.75f);
            Label53.ForeColor = System.Drawing.Color.White;
            Label53.Location = new System.Drawing.Point(336, 400);
            Label53.Name = "Label53";
            Label53.Size = new System.Drawing.Size(36, 16);
            Label53.TabIndex = 33;
            Label53.Text = "mins";
            //
            // Label54
            //
            Label54.AutoSize = true;
            Label54.Font = new System.Drawing.Font("Arial", 9.75f);
            Label54.ForeColor = System.Drawing.Color.White;
            Label54.Location = new System.Drawing.Point(385, 400);
            Label54.Name = "Label54";
            Label54.Size = new System.Drawing.Size(57, 16);
            Label54.TabIndex = 34;
            Label54.Text = "seconds";
            //
            // Label72
            //
            Label72.AutoSize = true;
            Label72.Font = new System.Drawing.Font("Arial", 9.75f);
            Label72.ForeColor = System.Drawing.Color.White;
            Label72.Location = new System.Drawing.Point(391, 286);
            Label72.Name = "Label72";
            Label72.Size = new System.Drawing.Size(40, 16);
            Label72.TabIndex = 21;
            Label72.Text = "KBps";
            //
            // Label74
            //
            Label74.AutoSize = true;
            Label74.Font = new System.Drawing.Font("Arial", 9.75f);
            Label74.ForeColor = System.Drawing.Color.White;
            Label74.Location = new System.Drawing.Point(24, 286);
            Label74.Name = "Label74";
            Label74.Size = new System.Drawing.Size(122, 16);
            Label74.TabIndex = 19;
            Label74.Text = "Transfer Throughput";
            //
            // gcThroughputWithPacketlossKBps
            //
            gcThroughputWithPacketlossKBps.Anchor = (System.Windows.Forms.AnchorStyles)System.Windows.Forms.AnchorStyles.Left;
            gcThroughputWithPacketlossKBps.BackColor = System.Drawing.Color.CornflowerBlue;
            gcThroughputWithPacketlossKBps.BackFrame.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            gcThroughputWithPacketlossKBps.BackFrame.BackGradientType = Dundas.Gauges.WinControl.GradientType.TopBottom;
            gcThroughputWithPacketlossKBps.BackFrame.BorderWidth = 2;
            gcThroughputWithPacketlossKBps.BackFrame.FrameColor = System.Drawing.Color.Gray;
            gcThroughputWithPacketlossKBps.BackFrame.FrameGradientEndColor = System.Drawing.Color.Black;
            gcThroughputWithPacketlossKBps.BackFrame.FrameShape = Dundas.Gauges.WinControl.BackFrameShape.Rectangular;
            gcThroughputWithPacketlossKBps.BackFrame.FrameStyle = Dundas.Gauges.WinControl.BackFrameStyle.Simple;
            gcThroughputWithPacketlossKBps.BackFrame.FrameWidth = 0.0f;
            gcThroughputWithPacketlossKBps.InternalBackgroundPaint = false;
            gcThroughputWithPacketlossKBps.Location = new System.Drawing.Point(153, 276);
            gcThroughputWithPacketlossKBps.Margin = new System.Windows.Forms.Padding(2);
            gcThroughputWithPacketlossKBps.Name = "gcThroughputWithPacketlossKBps";
            NumericIndicator6.BackColor = System.Drawing.Color.Transparent;
            NumericIndicator6.BackGradientEndColor = System.Drawing.Color.Gray;
            NumericIndicator6.BackGradientType = Dundas.Gauges.WinControl.GradientType.NoGradient;
            NumericIndicator6.BorderColor = System.Drawing.Color.Black;
            NumericIndicator6.BorderWidth = 0;
            NumericIndicator6.DecimalColor = System.Drawing.Color.White;
            NumericIndicator6.Decimals = 2;
            NumericIndicator6.DigitColor = System.Drawing.Color.White;
            NumericIndicator6.Digits = 10;
            NumericIndicator6.FormatString = "N";
            NumericIndicator6.IndicatorStyle = Dundas.Gauges.WinControl.NumericIndicatorStyle.Mechanical;
            NumericIndicator6.LedDimColor = System.Drawing.Color.FromArgb(20, 0, 0, 0);
            NumericIndicator6.Location.X = 0.0f;
            NumericIndicator6.Location.Y = 0.0f;
            NumericIndicator6.Name = "Indicator1";
            NumericIndicator6.Parent = "";
            NumericIndicator6.ShowDecimalPoint = true;
            NumericIndicator6.ShowLeadingZeros = false;
            NumericIndicator6.Size.Height = 99.0f;
            NumericIndicator6.Size.Width = 99.0f;
            NumericIndicator6.Style = Dundas.Gauges.WinControl.NumericIndicatorStyle.Mechanical;
            NumericIndicator6.Value = 0.0d;
            gcThroughputWithPacketlossKBps.NumericIndicators.Add(NumericIndicator6);
            gcThroughputWithPacketlossKBps.Size = new System.Drawing.Size(233, 35);
            gcThroughputWithPacketlossKBps.TabIndex = 20;
            InputValue6.Name = "Default";
            gcThroughputWithPacketlossKBps.Values.Add(InputValue6);
            //
            // Label76
            //
            Label76.AutoSize = true;
            Label76.Font = new System.Drawing.Font("Arial", 14.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            Label76.ForeColor = System.Drawing.Color.White;
            Label76.Location = new System.Drawing.Point(257, 374);
            Label76.Name = "Label76";
            Label76.Size = new System.Drawing.Size(17, 22);
            Label76.TabIndex = 27;
            Label76.Text = ":";
            //
            // Label77
            //
            Label77.AutoSize = true;
            Label77.Font = new System.Drawing.Font("Arial", 14.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            Label77.ForeColor = System.Drawing.Color.White;
            Label77.Location = new System.Drawing.Point(316, 374);
            Label77.Name = "Label77";
            Label77.Size = new System.Drawing.Size(17, 22);
            Label77.TabIndex = 119;
            Label77.Text = ":";
            //
            // Label80
            //
            Label80.AutoSize = true;
            Label80.Font = new System.Drawing.Font("Arial", 14.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)0);
            Label80.ForeColor = System.Drawing.Color.White;
            Label80.Location = new System.Drawing.Point(375, 374);
            Label80.Name = "Label80";
            Label80.Size = new System.Drawing.Size(17, 22);
            Label80.TabIndex = 120;
            Label80.Text = ":";
            //
            // gcThroughputIgnoringPacketlossMBps
            //
            gcThroughputIgnoringPacketlossMBps.Anchor = (System.Windows.Forms.AnchorStyles)System.Windows.Forms.AnchorStyles.Left;
            gcThroughputIgnoringPacketlossMBps.BackColor = System.Drawing.Color.CornflowerBlue;
            gcThroughputIgnoringPacketlossMBps.BackFrame.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            gcThroughputIgnoringPacketlossMBps.BackFrame.BackGradientType = Dundas.Gauges.WinControl.GradientType.TopBottom;
            gcThroughputIgnoringPacketlossMBps.BackFrame.BorderWidth = 2;
            gcThroughputIgnoringPacketlossMBps.BackFrame.FrameColor = System.Drawing.Color.Gray;
            gcThroughputIgnoringPacketlossMBps.BackFrame.FrameGradientEndColor = System.Drawing.Color.Black;
            gcThroughputIgnoringPacketlossMBps.BackFrame.FrameShape = Dundas.Gauges.WinControl.BackFrameShape.Rectangular;
            gcThroughputIgnoringPacketlossMBps.BackFrame.FrameStyle = Dundas.Gauges.WinControl.BackFrameStyle.Simple;
            gcThroughputIgnoringPacketlossMBps.BackFrame.FrameWidth = 0.0f;
            gcThroughputIgnoringPacketlossMBps.InternalBackgroundPaint = false;
            gcThroughputIgnoringPacketlossMBps.Location = new System.Drawing.Point(153, 88);
            gcThroughputIgnoringPacketlossMBps.Margin = new System.Windows.Forms.Padding(2);
            gcThroughputIgnoringPacketlossMBps.Name = "gcThroughputIgnoringPacketlossMBps";
        }
    }
}
