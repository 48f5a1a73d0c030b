#pragma warning disable 1591

namespace com.galdalor.pelnevan.synergy.plugins.SnapCalcWizard
{
	public partial class frmSnapCalcWizard
	{
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSnapCalcWizard));
            this.gbStep1.BackColor = System.Drawing.Color.FromArgb(0, 103, 197);
            this.gbStep1.Controls.Add(this.rbModeBasic);
            this.gbStep1.Controls.Add(this.rbModeAdvanced);
            this.gbStep1.Controls.Add(this.Label83);
            this.gbStep1.Controls.Add(this.Label82);
            this.gbStep1.Controls.Add(this.FlowLayoutPanel1);
            this.gbStep1.Controls.Add(this.clStep1NextStep);
            this.gbStep1.Controls.Add(this.Label59);
            this.gbStep1.Controls.Add(this.Label60);
            this.gbStep1.Controls.Add(this.pbMagicWand);
            this.gbStep1.Controls.Add(this.Label61);
            this.gbStep1.Controls.Add(this.Label62);
            this.gbStep1.Location = new System.Drawing.Point(2, 0);
            this.gbStep1.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.gbStep1.Name = "gbStep1";
            this.gbStep1.Padding = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.gbStep1.Size = new System.Drawing.Size(472, 526);
            this.gbStep1.TabIndex = 0;
            this.gbStep1.TabStop = false;
            //rbModeBasic
            //
            this.rbModeBasic.AutoSize = true;
            this.rbModeBasic.Checked = true;
            this.rbModeBasic.Font = new System.Drawing.Font("Arial", 9.75F);
            this.rbModeBasic.ForeColor = System.Drawing.Color.White;
            this.rbModeBasic.Location = new System.Drawing.Point(278, 264);
            this.rbModeBasic.Name = "rbModeBasic";
            this.rbModeBasic.Size = new System.Drawing.Size(59, 20);
            this.rbModeBasic.TabIndex = 4;
            this.rbModeBasic.TabStop = true;
            this.rbModeBasic.Text = "Basic";
            this.rbModeBasic.UseVisualStyleBackColor = true;
            //
            //rbModeAdvanced
            //
            this.rbModeAdvanced.AutoSize = true;
            this.rbModeAdvanced.Font = new System.Drawing.Font("Arial", 9.75F);
            this.rbModeAdvanced.ForeColor = System.Drawing.Color.White;
            this.rbModeAdvanced.Location = new System.Drawing.Point(358, 264);
            this.rbModeAdvanced.Name = "rbModeAdvanced";
            this.rbModeAdvanced.Size = new System.Drawing.Size(82, 20);
            this.rbModeAdvanced.TabIndex = 5;
            this.rbModeAdvanced.Text = "Advanced";
            this.rbModeAdvanced.UseVisualStyleBackColor = true;
            //
            //Label83
            //
            this.Label83.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label83.ForeColor = System.Drawing.Color.White;
            this.Label83.Location = new System.Drawing.Point(13, 267);
            this.Label83.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.Label83.Name = "Label83";
            this.Label83.Size = new System.Drawing.Size(448, 25);
            this.Label83.TabIndex = 3;
            this.Label83.Text = "You can run this Wizard in two modes:";
            //
            //Label82
            //
            this.Label82.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label82.ForeColor = System.Drawing.Color.White;
            this.Label82.Location = new System.Drawing.Point(13, 314);
            this.Label82.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.Label82.Name = "Label82";
            this.Label82.Size = new System.Drawing.Size(448, 25);
            this.Label82.TabIndex = 6;
            this.Label82.Text = "Need more help?";
            //
            //FlowLayoutPanel1
            //
            this.FlowLayoutPanel1.Controls.Add(this.Label57);
            this.FlowLayoutPanel1.Controls.Add(this.pbStep1Help1);
            this.FlowLayoutPanel1.Controls.Add(this.Label58);
            this.FlowLayoutPanel1.Location = new System.Drawing.Point(13, 351);
            this.FlowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.FlowLayoutPanel1.Name = "FlowLayoutPanel1";
            this.FlowLayoutPanel1.Size = new System.Drawing.Size(450, 39);
            this.FlowLayoutPanel1.TabIndex = 55;
            this.FlowLayoutPanel1.WrapContents = false;
            //
            //Label57
            //
            this.Label57.AutoSize = true;
            this.Label57.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Label57.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label57.ForeColor = System.Drawing.Color.White;
            this.Label57.Location = new System.Drawing.Point(0, 0);
            this.Label57.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.Label57.Name = "Label57";
            this.Label57.Size = new System.Drawing.Size(133, 32);
            this.Label57.TabIndex = 0;
            this.Label57.Text = "Mouse hover over this";
            this.Label57.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            //pbStep1Help1
            //
            this.pbStep1Help1.Image = (System.Drawing.Image)resources.GetObject("pbStep1Help1.Image");
            this.pbStep1Help1.Location = new System.Drawing.Point(143, 4);
            this.pbStep1Help1.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.pbStep1Help1.Name = "pbStep1Help1";
            this.pbStep1Help1.Size = new System.Drawing.Size(24, 24);
            this.pbStep1Help1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbStep1Help1.TabIndex = 44;
            this.pbStep1Help1.TabStop = false;
            //
            //Label58
            //
            this.Label58.AutoSize = true;
            this.Label58.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Label58.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label58.ForeColor = System.Drawing.Color.White;
            this.Label58.Location = new System.Drawing.Point(177, 0);
            this.Label58.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.Label58.Name = "Label58";
            this.Label58.Size = new System.Drawing.Size(139, 32);
            this.Label58.TabIndex = 1;
            this.Label58.Text = "symbol for assistance.";
            this.Label58.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            //clStep1NextStep
            //
            this.clStep1NextStep.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.clStep1NextStep.ForeColor = System.Drawing.Color.White;
            this.clStep1NextStep.Image = (System.Drawing.Image)resources.GetObject("clStep1NextStep.Image");
            this.clStep1NextStep.Location = new System.Drawing.Point(156, 465);
            this.clStep1NextStep.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.clStep1NextStep.Name = "clStep1NextStep";
            this.clStep1NextStep.Size = new System.Drawing.Size(42, 42);
            this.clStep1NextStep.TabIndex = 8;
            this.clStep1NextStep.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.clStep1NextStep.Visible = false;
            //
            //Label59
            //
            this.Label59.AutoSize = true;
            this.Label59.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label59.ForeColor = System.Drawing.Color.White;
            this.Label59.Location = new System.Drawing.Point(9, 22);
            this.Label59.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.Label59.Name = "Label59";
            this.Label59.Size = new System.Drawing.Size(48, 16);
            this.Label59.TabIndex = 0;
            this.Label59.Text = "Step 1";
            //
            //Label60
            //
            this.Label60.BackColor = System.Drawing.Color.Transparent;
            this.Label60.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label60.ForeColor = System.Drawing.Color.White;
            this.Label60.Location = new System.Drawing.Point(232, 76);
            this.Label60.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.Label60.Name = "Label60";
            this.Label60.Size = new System.Drawing.Size(192, 89);
            this.Label60.TabIndex = 1;
            this.Label60.Text = "Get ready.\r\n\r\nThere are 6 more steps.";
            //
            //pbMagicWand
            //
            this.pbMagicWand.BackColor = System.Drawing.Color.Transparent;
            this.pbMagicWand.Image = (System.Drawing.Image)resources.GetObject("pbMagicWand.Image");
            this.pbMagicWand.Location = new System.Drawing.Point(38, 26);
            this.pbMagicWand.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.pbMagicWand.Name = "pbMagicWand";
            this.pbMagicWand.Size = new System.Drawing.Size(184, 170);
            this.pbMagicWand.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbMagicWand.TabIndex = 53;
            this.pbMagicWand.TabStop = false;
            //
            //Label61
            //
            this.Label61.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label61.ForeColor = System.Drawing.Color.White;
            this.Label61.Location = new System.Drawing.Point(9, 444);
            this.Label61.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.Label61.Name = "Label61";
            this.Label61.Size = new System.Drawing.Size(454, 45);
            this.Label61.TabIndex = 7;
            this.Label61.Text = "Use the buttons at the bottom of this wizard to navigate between the steps.";
            //
            //Label62
            //
            this.Label62.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label62.ForeColor = System.Drawing.Color.White;
            this.Label62.Location = new System.Drawing.Point(9, 216);
            this.Label62.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.Label62.Name = "Label62";
            this.Label62.Size = new System.Drawing.Size(454, 32);
            this.Label62.TabIndex = 2;
            this.Label62.Text = "The GaldaLor Synergy Quick Bandwidth Wizard will ask you a few simple questions.";
            //
            //TabPage2
            //
            this.TabPage2.BackColor = System.Drawing.Color.FromArgb(0, 103, 197);
            this.TabPage2.Controls.Add(this.gbStep2);
            this.TabPage2.Location = new System.Drawing.Point(4, 22);
            this.TabPage2.Name = "TabPage2";
            this.TabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.TabPage2.Size = new System.Drawing.Size(479, 503);
            this.TabPage2.TabIndex = 1;
            this.TabPage2.Text = "TabPage2";
            //
            //gbStep2
            //
            this.gbStep2.Controls.Add(this.PictureBox10);
            this.gbStep2.Controls.Add(this.PictureBox5);
            this.gbStep2.Controls.Add(this.rbReplicationTechnologyQtreeSnapMirror);
            this.gbStep2.Controls.Add(this.Label81);
            this.gbStep2.Controls.Add(this.Label85);
            this.gbStep2.Controls.Add(this.cbReplicationTechnologyOperatingSystem);
            this.gbStep2.Controls.Add(this.rbReplicationTechnologyVolumeSnapMirror);
            this.gbStep2.Controls.Add(this.rbReplicationTechnologySnapVault);
            this.gbStep2.Controls.Add(this.Label89);
            this.gbStep2.Controls.Add(this.Label90);
            this.gbStep2.Location = new System.Drawing.Point(2, 0);
            this.gbStep2.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.gbStep2.Name = "gbStep2";
            this.gbStep2.Padding = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.gbStep2.Size = new System.Drawing.Size(472, 526);
            this.gbStep2.TabIndex = 0;
            this.gbStep2.TabStop = false;
            this.gbStep2.Visible = false;
            //
            //PictureBox10
            //
            this.PictureBox10.Image = (System.Drawing.Image)resources.GetObject("PictureBox10.Image");
            this.PictureBox10.Location = new System.Drawing.Point(432, 243);
            this.PictureBox10.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.PictureBox10.Name = "PictureBox10";
            this.PictureBox10.Size = new System.Drawing.Size(24, 24);
            this.PictureBox10.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.PictureBox10.TabIndex = 106;
            this.PictureBox10.TabStop = false;
            this.PictureBox10.Visible = false;
            //
            //PictureBox5
            //
            this.PictureBox5.Image = (System.Drawing.Image)resources.GetObject("PictureBox5.Image");
            this.PictureBox5.Location = new System.Drawing.Point(432, 104);
            this.PictureBox5.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.PictureBox5.Name = "PictureBox5";
            this.PictureBox5.Size = new System.Drawing.Size(24, 24);
            this.PictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.PictureBox5.TabIndex = 98;
            this.PictureBox5.TabStop = false;
            this.PictureBox5.Visible = false;
            //
            //rbReplicationTechnologyQtreeSnapMirror
            //
            this.rbReplicationTechnologyQtreeSnapMirror.AutoSize = true;
            this.rbReplicationTechnologyQtreeSnapMirror.Font = new System.Drawing.Font("Arial", 9.75F);
            this.rbReplicationTechnologyQtreeSnapMirror.ForeColor = System.Drawing.Color.White;
            this.rbReplicationTechnologyQtreeSnapMirror.Location = new System.Drawing.Point(28, 161);
            this.rbReplicationTechnologyQtreeSnapMirror.Name = "rbReplicationTechnologyQtreeSnapMirror";
            this.rbReplicationTechnologyQtreeSnapMirror.Size = new System.Drawing.Size(125, 20);
            this.rbReplicationTechnologyQtreeSnapMirror.TabIndex = 4;
            this.rbReplicationTechnologyQtreeSnapMirror.Text = "Qtree SnapMirror";
            this.rbReplicationTechnologyQtreeSnapMirror.UseVisualStyleBackColor = true;
            //
            //Label81
            //
            this.Label81.AutoSize = true;
            this.Label81.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label81.ForeColor = System.Drawing.Color.White;
            this.Label81.Location = new System.Drawing.Point(11, 243);
            this.Label81.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.Label81.Name = "Label81";
            this.Label81.Size = new System.Drawing.Size(173, 16);
            this.Label81.TabIndex = 6;
            this.Label81.Text = "Specify an operating system";
            //
            //Label85
            //
            this.Label85.AutoSize = true;
            this.Label85.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label85.ForeColor = System.Drawing.Color.White;
            this.Label85.Location = new System.Drawing.Point(10, 104);
            this.Label85.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.Label85.Name = "Label85";
            this.Label85.Size = new System.Drawing.Size(192, 16);
            this.Label85.TabIndex = 2;
            this.Label85.Text = "Specify a replication technology";
            //
            //cbReplicationTechnologyOperatingSystem
            //
            this.cbReplicationTechnologyOperatingSystem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbReplicationTechnologyOperatingSystem.Font = new System.Drawing.Font("Arial", 9.75F);
            this.cbReplicationTechnologyOperatingSystem.FormattingEnabled = true;
            this.cbReplicationTechnologyOperatingSystem.Location = new System.Drawing.Point(28, 272);
            this.cbReplicationTechnologyOperatingSystem.Name = "cbReplicationTechnologyOperatingSystem";
            this.cbReplicationTechnologyOperatingSystem.Size = new System.Drawing.Size(216, 24);
            this.cbReplicationTechnologyOperatingSystem.TabIndex = 7;
            //
            //rbReplicationTechnologyVolumeSnapMirror
            //
            this.rbReplicationTechnologyVolumeSnapMirror.AutoSize = true;
            this.rbReplicationTechnologyVolumeSnapMirror.Checked = true;
            this.rbReplicationTechnologyVolumeSnapMirror.Font = new System.Drawing.Font("Arial", 9.75F);
            this.rbReplicationTechnologyVolumeSnapMirror.ForeColor = System.Drawing.Color.White;
            this.rbReplicationTechnologyVolumeSnapMirror.Location = new System.Drawing.Point(28, 128);
            this.rbReplicationTechnologyVolumeSnapMirror.Name = "rbReplicationTechnologyVolumeSnapMirror";
            this.rbReplicationTechnologyVolumeSnapMirror.Size = new System.Drawing.Size(136, 20);
            this.rbReplicationTechnologyVolumeSnapMirror.TabIndex = 3;
            this.rbReplicationTechnologyVolumeSnapMirror.TabStop = true;
            this.rbReplicationTechnologyVolumeSnapMirror.Text = "Volume SnapMirror";
            this.rbReplicationTechnologyVolumeSnapMirror.UseVisualStyleBackColor = true;
            //
            //rbReplicationTechnologySnapVault
            //
            this.rbReplicationTechnologySnapVault.AutoSize = true;
            this.rbReplicationTechnologySnapVault.Font = new System.Drawing.Font("Arial", 9.75F);
            this.rbReplicationTechnologySnapVault.ForeColor = System.Drawing.Color.White;
            this.rbReplicationTechnologySnapVault.Location = new System.Drawing.Point(28, 194);
            this.rbReplicationTechnologySnapVault.Name = "rbReplicationTechnologySnapVault";
            this.rbReplicationTechnologySnapVault.Size = new System.Drawing.Size(85, 20);
            this.rbReplicationTechnologySnapVault.TabIndex = 5;
            this.rbReplicationTechnologySnapVault.Text = "SnapVault";
            this.rbReplicationTechnologySnapVault.UseVisualStyleBackColor = true;
            //
            //Label89
            //
            this.Label89.AutoSize = true;
            this.Label89.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label89.ForeColor = System.Drawing.Color.White;
            this.Label89.Location = new System.Drawing.Point(9, 22);
            this.Label89.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.Label89.Name = "Label89";
            this.Label89.Size = new System.Drawing.Size(48, 16);
            this.Label89.TabIndex = 0;
            this.Label89.Text = "Step 2";
            //
            //Label90
            //
            this.Label90.AutoSize = true;
            this.Label90.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label90.ForeColor = System.Drawing.Color.White;
            this.Label90.Location = new System.Drawing.Point(10, 73);
            this.Label90.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.Label90.Name = "Label90";
            this.Label90.Size = new System.Drawing.Size(305, 16);
            this.Label90.TabIndex = 1;
            this.Label90.Text = "What GaldaLor replication solution will you be using?";
            //
            //TabPage3
            //
            this.TabPage3.BackColor = System.Drawing.Color.FromArgb(0, 103, 197);
            this.TabPage3.Controls.Add(this.gbStep3);
            this.TabPage3.Location = new System.Drawing.Point(4, 22);
            this.TabPage3.Name = "TabPage3";
            this.TabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.TabPage3.Size = new System.Drawing.Size(479, 503);
            this.TabPage3.TabIndex = 2;
            this.TabPage3.Text = "TabPage3";
            //
            //gbStep3
            //
            this.gbStep3.Controls.Add(this.PictureBox8);
            this.gbStep3.Controls.Add(this.PictureBox7);
            this.gbStep3.Controls.Add(this.Label26);
            this.gbStep3.Controls.Add(this.tbBandwidthTypeDescription);
            this.gbStep3.Controls.Add(this.Label22);
            this.gbStep3.Controls.Add(this.nudConvertedMBps);
            this.gbStep3.Controls.Add(this.Label15);
            this.gbStep3.Controls.Add(this.nudConvertedKBps);
            this.gbStep3.Controls.Add(this.Label17);
            this.gbStep3.Controls.Add(this.Label67);
            this.gbStep3.Controls.Add(this.cbDefinedBandwidthLookUp);
            this.gbStep3.Controls.Add(this.Label14);
            this.gbStep3.Controls.Add(this.cbDefinedBandwidth);
            this.gbStep3.Controls.Add(this.rbDefinedBandwidthType);
            this.gbStep3.Controls.Add(this.rbCustomBandwidthType);
            this.gbStep3.Controls.Add(this.nudStartingBandwidthMbps);
            this.gbStep3.Controls.Add(this.lblStartingBandwidthUnits);
            this.gbStep3.Controls.Add(this.Label69);
            this.gbStep3.Controls.Add(this.Label70);
            this.gbStep3.Location = new System.Drawing.Point(2, 0);
            this.gbStep3.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.gbStep3.Name = "gbStep3";
            this.gbStep3.Padding = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.gbStep3.Size = new System.Drawing.Size(472, 526);
            this.gbStep3.TabIndex = 0;
            this.gbStep3.TabStop = false;
            this.gbStep3.Visible = false;
            //
            //PictureBox8
            //
            this.PictureBox8.Image = (System.Drawing.Image)resources.GetObject("PictureBox8.Image");
            this.PictureBox8.Location = new System.Drawing.Point(432, 221);
            this.PictureBox8.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.PictureBox8.Name = "PictureBox8";
            this.PictureBox8.Size = new System.Drawing.Size(24, 24);
            this.PictureBox8.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.PictureBox8.TabIndex = 104;
            this.PictureBox8.TabStop = false;
            this.ToolTip1.SetToolTip(this.PictureBox8, "This shows the link speed in kilobytes per second and megabytes per second,\r\nconv" +
                    "erted from the value specified in megabits per second.");
            //
            //PictureBox7
            //
            this.PictureBox7.Image = (System.Drawing.Image)resources.GetObject("PictureBox7.Image");
            this.PictureBox7.Location = new System.Drawing.Point(432, 104);
            this.PictureBox7.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.PictureBox7.Name = "PictureBox7";
            this.PictureBox7.Size = new System.Drawing.Size(24, 24);
            this.PictureBox7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.PictureBox7.TabIndex = 99;
            this.PictureBox7.TabStop = false;
            this.ToolTip1.SetToolTip(this.PictureBox7, "Select one of the defined network types or select \'Custom Type\'\r\nand enter the l" +
                    "ink speed in megabits per second (Mbps).");
            //
            //Label26
            //
            this.Label26.AutoSize = true;
            this.Label26.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label26.ForeColor = System.Drawing.Color.White;
            this.Label26.Location = new System.Drawing.Point(10, 356);
            this.Label26.Name = "Label26";
            this.Label26.Size = new System.Drawing.Size(73, 16);
            this.Label26.TabIndex = 15;
            this.Label26.Text = "Description";
            //
            //tbBandwidthTypeDescription
            //
            this.tbBandwidthTypeDescription.BackColor = System.Drawing.Color.FromArgb(0, 103, 197);
            this.tbBandwidthTypeDescription.Font = new System.Drawing.Font("Arial", 9.75F);
            this.tbBandwidthTypeDescription.ForeColor = System.Drawing.Color.White;
            this.tbBandwidthTypeDescription.Location = new System.Drawing.Point(28, 380);
            this.tbBandwidthTypeDescription.Multiline = true;
            this.tbBandwidthTypeDescription.Name = "tbBandwidthTypeDescription";
            this.tbBandwidthTypeDescription.OverflowIndicatorToolTipText = null;
            this.tbBandwidthTypeDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbBandwidthTypeDescription.Size = new System.Drawing.Size(420, 122);
            this.tbBandwidthTypeDescription.TabIndex = 16;
            this.tbBandwidthTypeDescription.Text = "TextBoxExt1";
            //
            //Label22
            //
            this.Label22.AutoSize = true;
            this.Label22.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label22.ForeColor = System.Drawing.Color.White;
            this.Label22.Location = new System.Drawing.Point(293, 221);
            this.Label22.Name = "Label22";
            this.Label22.Size = new System.Drawing.Size(106, 16);
            this.Label22.TabIndex = 10;
            this.Label22.Text = "Converted Speed";
            //
            //nudConvertedMBps
            //
            this.nudConvertedMBps.DecimalPlaces = 2;
            this.nudConvertedMBps.Enabled = false;
            this.nudConvertedMBps.Font = new System.Drawing.Font("Arial", 9.75F);
            this.nudConvertedMBps.Location = new System.Drawing.Point(276, 275);
            this.nudConvertedMBps.Margin = new System.Windows.Forms.Padding(2);
            this.nudConvertedMBps.Maximum = new decimal(new int[] {
        -728182909,
        29103,
        0,
        0});
            this.nudConvertedMBps.Name = "nudConvertedMBps";
            this.nudConvertedMBps.Size = new System.Drawing.Size(150, 22);
            this.nudConvertedMBps.TabIndex = 13;
            this.nudConvertedMBps.ThousandsSeparator = true;
            //
            //Label15
            //
            this.Label15.AutoSize = true;
            this.Label15.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label15.ForeColor = System.Drawing.Color.White;
            this.Label15.Location = new System.Drawing.Point(428, 277);
            this.Label15.Name = "Label15";
            this.Label15.Size = new System.Drawing.Size(42, 16);
            this.Label15.TabIndex = 14;
            this.Label15.Text = "MBps";
            //
            //nudConvertedKBps
            //
            this.nudConvertedKBps.DecimalPlaces = 2;
            this.nudConvertedKBps.Enabled = false;
            this.nudConvertedKBps.Font = new System.Drawing.Font("Arial", 9.75F);
            this.nudConvertedKBps.Location = new System.Drawing.Point(276, 245);
            this.nudConvertedKBps.Margin = new System.Windows.Forms.Padding(2);
            this.nudConvertedKBps.Maximum = new decimal(new int[] {
        -728182909,
        29103,
        0,
        0});
            this.nudConvertedKBps.Name = "nudConvertedKBps";
            this.nudConvertedKBps.Size = new System.Drawing.Size(150, 22);
            this.nudConvertedKBps.TabIndex = 11;
            this.nudConvertedKBps.ThousandsSeparator = true;
            //
            //Label17
            //
            this.Label17.AutoSize = true;
            this.Label17.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label17.ForeColor = System.Drawing.Color.White;
            this.Label17.Location = new System.Drawing.Point(428, 247);
            this.Label17.Name = "Label17";
            this.Label17.Size = new System.Drawing.Size(40, 16);
            this.Label17.TabIndex = 12;
            this.Label17.Text = "KBps";
            //
            //Label67
            //
            this.Label67.AutoSize = true;
            this.Label67.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label67.ForeColor = System.Drawing.Color.White;
            this.Label67.Location = new System.Drawing.Point(9, 104);
            this.Label67.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.Label67.Name = "Label67";
            this.Label67.Size = new System.Drawing.Size(235, 16);
            this.Label67.TabIndex = 2;
            this.Label67.Text = "Specify Transfer Speed (Bandwidth) (R)";
            //
            //cbDefinedBandwidthLookUp
            //
            this.cbDefinedBandwidthLookUp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbDefinedBandwidthLookUp.Font = new System.Drawing.Font("Arial", 9.75F);
            this.cbDefinedBandwidthLookUp.FormattingEnabled = true;
            this.cbDefinedBandwidthLookUp.Location = new System.Drawing.Point(172, 127);
            this.cbDefinedBandwidthLookUp.Name = "cbDefinedBandwidthLookUp";
            this.cbDefinedBandwidthLookUp.Size = new System.Drawing.Size(216, 24);
            this.cbDefinedBandwidthLookUp.TabIndex = 4;
            //
            //Label14
            //
            this.Label14.AutoSize = true;
            this.Label14.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label14.ForeColor = System.Drawing.Color.White;
            this.Label14.Location = new System.Drawing.Point(25, 221);
            this.Label14.Name = "Label14";
            this.Label14.Size = new System.Drawing.Size(156, 16);
            this.Label14.TabIndex = 7;
            this.Label14.Text = "Maximum Transfer Speed";
            //
            //cbDefinedBandwidth
            //
            this.cbDefinedBandwidth.Font = new System.Drawing.Font("Arial", 9.75F);
            this.cbDefinedBandwidth.FormattingEnabled = true;
            this.cbDefinedBandwidth.Location = new System.Drawing.Point(172, 157);
            this.cbDefinedBandwidth.Name = "cbDefinedBandwidth";
            this.cbDefinedBandwidth.Size = new System.Drawing.Size(216, 24);
            this.cbDefinedBandwidth.TabIndex = 6;
            this.cbDefinedBandwidth.Visible = false;
            //
            //rbDefinedBandwidthType
            //
            this.rbDefinedBandwidthType.AutoSize = true;
            this.rbDefinedBandwidthType.Checked = true;
            this.rbDefinedBandwidthType.Font = new System.Drawing.Font("Arial", 9.75F);
            this.rbDefinedBandwidthType.ForeColor = System.Drawing.Color.White;
            this.rbDefinedBandwidthType.Location = new System.Drawing.Point(27, 128);
            this.rbDefinedBandwidthType.Name = "rbDefinedBandwidthType";
            this.rbDefinedBandwidthType.Size = new System.Drawing.Size(100, 20);
            this.rbDefinedBandwidthType.TabIndex = 3;
            this.rbDefinedBandwidthType.TabStop = true;
            this.rbDefinedBandwidthType.Text = "Defined Type";
            this.rbDefinedBandwidthType.UseVisualStyleBackColor = true;
            //
            //rbCustomBandwidthType
            //
            this.rbCustomBandwidthType.AutoSize = true;
            this.rbCustomBandwidthType.Font = new System.Drawing.Font("Arial", 9.75F);
            this.rbCustomBandwidthType.ForeColor = System.Drawing.Color.White;
            this.rbCustomBandwidthType.Location = new System.Drawing.Point(27, 161);
            this.rbCustomBandwidthType.Name = "rbCustomBandwidthType";
            this.rbCustomBandwidthType.Size = new System.Drawing.Size(102, 20);
            this.rbCustomBandwidthType.TabIndex = 5;
            this.rbCustomBandwidthType.Text = "Custom Type";
            this.rbCustomBandwidthType.UseVisualStyleBackColor = true;
            //
            //nudStartingBandwidthMbps
            //
            this.nudStartingBandwidthMbps.DecimalPlaces = 2;
            this.nudStartingBandwidthMbps.Font = new System.Drawing.Font("Arial", 9.75F);
            this.nudStartingBandwidthMbps.Location = new System.Drawing.Point(28, 245);
            this.nudStartingBandwidthMbps.Margin = new System.Windows.Forms.Padding(2);
            this.nudStartingBandwidthMbps.Maximum = new decimal(new int[] {
        -727379969,
        232,
        0,
        0});
            this.nudStartingBandwidthMbps.Name = "nudStartingBandwidthMbps";
            this.nudStartingBandwidthMbps.Size = new System.Drawing.Size(105, 22);
            this.nudStartingBandwidthMbps.TabIndex = 8;
            this.nudStartingBandwidthMbps.ThousandsSeparator = true;
            //
            //lblStartingBandwidthUnits
            //
            this.lblStartingBandwidthUnits.AutoSize = true;
            this.lblStartingBandwidthUnits.Font = new System.Drawing.Font("Arial", 9.75F);
            this.lblStartingBandwidthUnits.ForeColor = System.Drawing.Color.White;
            this.lblStartingBandwidthUnits.Location = new System.Drawing.Point(138, 247);
            this.lblStartingBandwidthUnits.Name = "lblStartingBandwidthUnits";
            this.lblStartingBandwidthUnits.Size = new System.Drawing.Size(40, 16);
            this.lblStartingBandwidthUnits.TabIndex = 9;
            this.lblStartingBandwidthUnits.Text = "Mbps";
            //
            //Label69
            //
            this.Label69.AutoSize = true;
            this.Label69.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label69.ForeColor = System.Drawing.Color.White;
            this.Label69.Location = new System.Drawing.Point(9, 22);
            this.Label69.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.Label69.Name = "Label69";
            this.Label69.Size = new System.Drawing.Size(48, 16);
            this.Label69.TabIndex = 0;
            this.Label69.Text = "Step 3";
            //
            //Label70
            //
            this.Label70.AutoSize = true;
            this.Label70.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label70.ForeColor = System.Drawing.Color.White;
            this.Label70.Location = new System.Drawing.Point(10, 73);
            this.Label70.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.Label70.Name = "Label70";
            this.Label70.Size = new System.Drawing.Size(238, 16);
            this.Label70.TabIndex = 1;
            this.Label70.Text = "What type of network will you be using?";
            //
            //TabPage4
            //
            this.TabPage4.BackColor = System.Drawing.Color.FromArgb(0, 103, 197);
            this.TabPage4.Controls.Add(this.gbStep4);
            this.TabPage4.Location = new System.Drawing.Point(4, 22);
            this.TabPage4.Name = "TabPage4";
            this.TabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.TabPage4.Size = new System.Drawing.Size(479, 503);
            this.TabPage4.TabIndex = 3;
            this.TabPage4.Text = "TabPage4";
            //
            //gbStep4
            //
            this.gbStep4.Controls.Add(this.PictureBox11);
            this.gbStep4.Controls.Add(this.Label46);
            this.gbStep4.Controls.Add(this.pbFinalThroughput);
            this.gbStep4.Controls.Add(this.pbWindowSize);
            this.gbStep4.Controls.Add(this.PictureBox2);
            this.gbStep4.Controls.Add(this.Label3);
            this.gbStep4.Controls.Add(this.Label40);
            this.gbStep4.Controls.Add(this.Label36);
            this.gbStep4.Controls.Add(this.nudLatencyPacketLossMBps);
            this.gbStep4.Controls.Add(this.Label24);
            this.gbStep4.Controls.Add(this.Label43);
            this.gbStep4.Controls.Add(this.nudPacketLossPercent);
            this.gbStep4.Controls.Add(this.Label25);
            this.gbStep4.Controls.Add(this.Label34);
            this.gbStep4.Controls.Add(this.rbWindowSize2MB);
            this.gbStep4.Controls.Add(this.rbWindowSize14MB);
            this.gbStep4.Controls.Add(this.rbWindowSize7MB);
            this.gbStep4.Controls.Add(this.rbWindowSizeCustom);
            this.gbStep4.Controls.Add(this.nudLatencyMBps);
            this.gbStep4.Controls.Add(this.Label42);
            this.gbStep4.Controls.Add(this.Label20);
            this.gbStep4.Controls.Add(this.Label18);
            this.gbStep4.Controls.Add(this.nudNetworkLatencymsec);
            this.gbStep4.Controls.Add(this.Label21);
            this.gbStep4.Controls.Add(this.Label27);
            this.gbStep4.Controls.Add(this.nudWindowSizeBytes);
            this.gbStep4.Controls.Add(this.Label23);
            this.gbStep4.Controls.Add(this.nudAvailableBandwidthPercent);
            this.gbStep4.Controls.Add(this.nudEffectiveMBps);
            this.gbStep4.Controls.Add(this.Label8);
            this.gbStep4.Controls.Add(this.Label38);
            this.gbStep4.Controls.Add(this.Label37);
            this.gbStep4.Controls.Add(this.nudEffectiveKBps);
            this.gbStep4.Controls.Add(this.Label41);
            this.gbStep4.Controls.Add(this.Label78);
            this.gbStep4.Controls.Add(this.Label79);
            this.gbStep4.Location = new System.Drawing.Point(2, 0);
            this.gbStep4.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.gbStep4.Name = "gbStep4";
            this.gbStep4.Padding = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.gbStep4.Size = new System.Drawing.Size(472, 526);
            this.gbStep4.TabIndex = 0;
            this.gbStep4.TabStop = false;
            this.gbStep4.Visible = false;
            //
            //PictureBox11
            //
            this.PictureBox11.Image = (System.Drawing.Image)resources.GetObject("PictureBox11.Image");
            this.PictureBox11.Location = new System.Drawing.Point(432, 293);
            this.PictureBox11.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.PictureBox11.Name = "PictureBox11";
            this.PictureBox11.Size = new System.Drawing.Size(24, 24);
            this.PictureBox11.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.PictureBox11.TabIndex = 130;
            this.PictureBox11.TabStop = false;
            this.ToolTip1.SetToolTip(this.PictureBox11, "Specify the round-trip network latency.");
            //
            //Label46
            //
            this.Label46.AutoSize = true;
            this.Label46.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label46.ForeColor = System.Drawing.Color.White;
            this.Label46.Location = new System.Drawing.Point(285, 458);
            this.Label46.Name = "Label46";
            this.Label46.Size = new System.Drawing.Size(149, 16);
            this.Label46.TabIndex = 30;
            this.Label46.Text = "Throughput with Latency";
            //
            //pbFinalThroughput
            //
            this.pbFinalThroughput.Image = (System.Drawing.Image)resources.GetObject("pbFinalThroughput.Image");
            this.pbFinalThroughput.Location = new System.Drawing.Point(432, 405);
            this.pbFinalThroughput.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.pbFinalThroughput.Name = "pbFinalThroughput";
            this.pbFinalThroughput.Size = new System.Drawing.Size(24, 24);
            this.pbFinalThroughput.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbFinalThroughput.TabIndex = 128;
            this.pbFinalThroughput.TabStop = false;
            this.ToolTip1.SetToolTip(this.pbFinalThroughput, resources.GetString("pbFinalThroughput.ToolTip"));
            //
            //pbWindowSize
            //
            this.pbWindowSize.Image = (System.Drawing.Image)resources.GetObject("pbWindowSize.Image");
            this.pbWindowSize.Location = new System.Drawing.Point(432, 229);
            this.pbWindowSize.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.pbWindowSize.Name = "pbWindowSize";
            this.pbWindowSize.Size = new System.Drawing.Size(24, 24);
            this.pbWindowSize.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbWindowSize.TabIndex = 127;
            this.pbWindowSize.TabStop = false;
            this.ToolTip1.SetToolTip(this.pbWindowSize, "Select one of the predefined window sizes,\r\nor enter a custom TCP window size.");
            //
            //PictureBox2
            //
            this.PictureBox2.Image = (System.Drawing.Image)resources.GetObject("PictureBox2.Image");
            this.PictureBox2.Location = new System.Drawing.Point(432, 73);
            this.PictureBox2.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this.PictureBox2.Name = "PictureBox2";
            this.PictureBox2.Size = new System.Drawing.Size(24, 24);
            this.PictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.PictureBox2.TabIndex = 55;
            this.PictureBox2.TabStop = false;
            this.ToolTip1.SetToolTip(this.PictureBox2, "How much of the network is available?");
            //
            //Label3
            //
            this.Label3.AutoSize = true;
            this.Label3.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label3.ForeColor = System.Drawing.Color.White;
            this.Label3.Location = new System.Drawing.Point(285, 431);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(102, 16);
            this.Label3.TabIndex = 29;
            this.Label3.Text = "% (must be > 0)";
            //
            //Label40
            //
            this.Label40.AutoSize = true;
            this.Label40.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label40.ForeColor = System.Drawing.Color.White;
            this.Label40.Location = new System.Drawing.Point(398, 496);
            this.Label40.Name = "Label40";
            this.Label40.Size = new System.Drawing.Size(42, 16);
            this.Label40.TabIndex = 33;
            this.Label40.Text = "MBps";
            //
            //Label36
            //
            this.Label36.AutoSize = true;
            this.Label36.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label36.ForeColor = System.Drawing.Color.White;
            this.Label36.Location = new System.Drawing.Point(285, 476);
            this.Label36.Name = "Label36";
            this.Label36.Size = new System.Drawing.Size(106, 16);
            this.Label36.TabIndex = 31;
            this.Label36.Text = "and Packet Loss";
            //
            //nudLatencyPacketLossMBps
            //
            this.nudLatencyPacketLossMBps.BackColor = System.Drawing.SystemColors.Window;
            this.nudLatencyPacketLossMBps.DecimalPlaces = 2;
            this.nudLatencyPacketLossMBps.Enabled = false;
            this.nudLatencyPacketLossMBps.Font = new System.Drawing.Font("Arial", 9.75F);
            this.nudLatencyPacketLossMBps.Location = new System.Drawing.Point(288, 494);
            this.nudLatencyPacketLossMBps.Margin = new System.Windows.Forms.Padding(2);
            this.nudLatencyPacketLossMBps.Maximum = new decimal(new int[] {
        1410065407,
        2,
        0,
        0});
            this.nudLatencyPacketLossMBps.Name = "nudLatencyPacketLossMBps";
            this.nudLatencyPacketLossMBps.Size = new System.Drawing.Size(105, 22);
            this.nudLatencyPacketLossMBps.TabIndex = 32;
            this.nudLatencyPacketLossMBps.ThousandsSeparator = true;
            //
            //Label24
            //
            this.Label24.AutoSize = true;
            this.Label24.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label24.ForeColor = System.Drawing.Color.White;
            this.Label24.Location = new System.Drawing.Point(9, 405);
            this.Label24.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.Label24.Name = "Label24";
            this.Label24.Size = new System.Drawing.Size(250, 16);
            this.Label24.TabIndex = 26;
            this.Label24.Text = "Calculate a final transfer throughput MBps";
            //
            //Label43
            //
            this.Label43.AutoSize = true;
            this.Label43.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label43.ForeColor = System.Drawing.Color.White;
            this.Label43.Location = new System.Drawing.Point(9, 229);
            this.Label43.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.Label43.Name = "Label43";
            this.Label43.Size = new System.Drawing.Size(163, 16);
            this.Label43.TabIndex = 11;
            this.Label43.Text = "What is your window size?";
            //
            //nudPacketLossPercent
            //
            this.nudPacketLossPercent.DecimalPlaces = 6;
            this.nudPacketLossPercent.Font = new System.Drawing.Font("Arial", 9.75F);
            this.nudPacketLossPercent.Location = new System.Drawing.Point(159, 429);
            this.nudPacketLossPercent.Margin = new System.Windows.Forms.Padding(2);
            this.nudPacketLossPercent.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        393216});
            this.nudPacketLossPercent.Name = "nudPacketLossPercent";
            this.nudPacketLossPercent.Size = new System.Drawing.Size(121, 22);
            this.nudPacketLossPercent.TabIndex = 28;
            this.nudPacketLossPercent.Value = new decimal(new int[] {
        1,
        0,
        0,
        131072});
            //
            //Label25
            //
            this.Label25.AutoSize = true;
            this.Label25.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label25.ForeColor = System.Drawing.Color.White;
            this.Label25.Location = new System.Drawing.Point(27, 431);
            this.Label25.Name = "Label25";
            this.Label25.Size = new System.Drawing.Size(105, 16);
            this.Label25.TabIndex = 27;
            this.Label25.Text = "Packet Loss (%)";
            //
            //Label34
            //
            this.Label34.AutoSize = true;
            this.Label34.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label34.ForeColor = System.Drawing.Color.White;
            this.Label34.Location = new System.Drawing.Point(285, 345);
            this.Label34.Name = "Label34";
            this.Label34.Size = new System.Drawing.Size(149, 16);
            this.Label34.TabIndex = 22;
            this.Label34.Text = "Throughput with Latency";
            //
            //rbWindowSize2MB
            //
            this.rbWindowSize2MB.AutoSize = true;
            this.rbWindowSize2MB.Checked = true;
            this.rbWindowSize2MB.Font = new System.Drawing.Font("Arial", 9.75F);
            this.rbWindowSize2MB.ForeColor = System.Drawing.Color.White;
            this.rbWindowSize2MB.Location = new System.Drawing.Point(31, 248);
            this.rbWindowSize2MB.Name = "rbWindowSize2MB";
            this.rbWindowSize2MB.Size = new System.Drawing.Size(53, 20);
            this.rbWindowSize2MB.TabIndex = 12;
            this.rbWindowSize2MB.TabStop = true;
            this.rbWindowSize2MB.Text = "2MB";
            this.rbWindowSize2MB.UseVisualStyleBackColor = true;
            //
            //rbWindowSize14MB
            //
            this.rbWindowSize14MB.AutoSize = true;
            this.rbWindowSize14MB.Font = new System.Drawing.Font("Arial", 9.75F);
            this.rbWindowSize14MB.ForeColor = System.Drawing.Color.White;
            this.rbWindowSize14MB.Location = new System.Drawing.Point(188, 248);
            this.rbWindowSize14MB.Name = "rbWindowSize14MB";
            this.rbWindowSize14MB.Size = new System.Drawing.Size(60, 20);
            this.rbWindowSize14MB.TabIndex = 14;
            this.rbWindowSize14MB.Text = "14MB";
            this.rbWindowSize14MB.UseVisualStyleBackColor = true;
            //
            //rbWindowSize7MB
            //
            this.rbWindowSize7MB.AutoSize = true;
            this.rbWindowSize7MB.Font = new System.Drawing.Font("Arial", 9.75F);
            this.rbWindowSize7MB.ForeColor = System.Drawing.Color.White;
            this.rbWindowSize7MB.Location = new System.Drawing.Point(111, 248);
            this.rbWindowSize7MB.Name = "rbWindowSize7MB";
            this.rbWindowSize7MB.Size = new System.Drawing.Size(53, 20);
            this.rbWindowSize7MB.TabIndex = 13;
            this.rbWindowSize7MB.Text = "7MB";
            this.rbWindowSize7MB.UseVisualStyleBackColor = true;
            //
            //rbWindowSizeCustom
            //
            this.rbWindowSizeCustom.AutoSize = true;
            this.rbWindowSizeCustom.Font = new System.Drawing.Font("Arial", 9.75F);
            this.rbWindowSizeCustom.ForeColor = System.Drawing.Color.White;
            this.rbWindowSizeCustom.Location = new System.Drawing.Point(269, 248);
            this.rbWindowSizeCustom.Name = "rbWindowSizeCustom";
            this.rbWindowSizeCustom.Size = new System.Drawing.Size(101, 20);
            this.rbWindowSizeCustom.TabIndex = 15;
            this.rbWindowSizeCustom.Text = "Custom Size";
            this.rbWindowSizeCustom.UseVisualStyleBackColor = true;
            //
            //nudLatencyMBps
            //
            this.nudLatencyMBps.DecimalPlaces = 2;
            this.nudLatencyMBps.Enabled = false;
            this.nudLatencyMBps.Font = new System.Drawing.Font("Arial", 9.75F);
            this.nudLatencyMBps.Location = new System.Drawing.Point(288, 363);
            this.nudLatencyMBps.Margin = new System.Windows.Forms.Padding(2);
            this.nudLatencyMBps.Maximum = new decimal(new int[] {
        -727379969,
        232,
        0,
        0});
            this.nudLatencyMBps.Name = "nudLatencyMBps";
            this.nudLatencyMBps.Size = new System.Drawing.Size(105, 22);
            this.nudLatencyMBps.TabIndex = 23;
            this.nudLatencyMBps.ThousandsSeparator = true;
            //
            //Label42
            //
            this.Label42.AutoSize = true;
            this.Label42.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label42.ForeColor = System.Drawing.Color.White;
            this.Label42.Location = new System.Drawing.Point(398, 365);
            this.Label42.Name = "Label42";
            this.Label42.Size = new System.Drawing.Size(42, 16);
            this.Label42.TabIndex = 24;
            this.Label42.Text = "MBps";
            //
            //Label20
            //
            this.Label20.AutoSize = true;
            this.Label20.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label20.ForeColor = System.Drawing.Color.White;
            this.Label20.Location = new System.Drawing.Point(285, 275);
            this.Label20.Name = "Label20";
            this.Label20.Size = new System.Drawing.Size(42, 16);
            this.Label20.TabIndex = 18;
            this.Label20.Text = "Bytes";
            //
            //Label18
            //
            this.Label18.AutoSize = true;
            this.Label18.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label18.ForeColor = System.Drawing.Color.White;
            this.Label18.Location = new System.Drawing.Point(27, 301);
            this.Label18.Name = "Label18";
            this.Label18.Size = new System.Drawing.Size(105, 16);
            this.Label18.TabIndex = 19;
            this.Label18.Text = "Network Latency";
            //
            //nudNetworkLatencymsec
            //
            this.nudNetworkLatencymsec.DecimalPlaces = 2;
            this.nudNetworkLatencymsec.Font = new System.Drawing.Font("Arial", 9.75F);
            this.nudNetworkLatencymsec.Location = new System.Drawing.Point(159, 299);
            this.nudNetworkLatencymsec.Margin = new System.Windows.Forms.Padding(2);
            this.nudNetworkLatencymsec.Maximum = new decimal(new int[] {
        1410065407,
        2,
        0,
        0});
            this.nudNetworkLatencymsec.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        131072});
            this.nudNetworkLatencymsec.Name = "nudNetworkLatencymsec";
            this.nudNetworkLatencymsec.Size = new System.Drawing.Size(121, 22);
            this.nudNetworkLatencymsec.TabIndex = 20;
            this.nudNetworkLatencymsec.Value = new decimal(new int[] {
        10,
        0,
        0,
        0});
            //
            //Label21
            //
            this.Label21.AutoSize = true;
            this.Label21.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label21.ForeColor = System.Drawing.Color.White;
            this.Label21.Location = new System.Drawing.Point(28, 275);
            this.Label21.Name = "Label21";
            this.Label21.Size = new System.Drawing.Size(84, 16);
            this.Label21.TabIndex = 16;
            this.Label21.Text = "Window Size";
            //
            //Label27
            //
            this.Label27.AutoSize = true;
            this.Label27.Font = new System.Drawing.Font("Arial", 9.75F);
            this.Label27.ForeColor = System.Drawing.Color.White;
            this.Label27.Location = new System.Drawing.Point(285, 301);
            this.Label27.Name = "Label27";
            this.Label27.Size = new System.Drawing.Size(122, 16);
            this.Label27.TabIndex = 21;
            this.Label27.Text = "msec (must be > 0)";
            //
            //nudWindowSizeBytes
            //
            this.nudWindowSizeBytes.DecimalPlaces = 2;
            this.nudWindowSizeBytes.Enabled = false;
            this.nudWindowSizeBytes.Font = new System.Drawing.Font("Arial", 9.75F);
        }
    }
}
