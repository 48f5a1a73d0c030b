namespace GaldaLor.Synergy.Asup.Wrangler
{
    partial class AsupSelectSystemControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.asupSystemControl1 = new GaldaLor.Synergy.Asup.Wrangler.AsupSystemControl();
            this.asupSystemControl2 = new GaldaLor.Synergy.Asup.Wrangler.AsupSystemControl();
            this.TransportComboBox = new System.Windows.Forms.ComboBox();
            this.ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.transportLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.GroupBox group1 = new System.Windows.Forms.GroupBox();
            System.Windows.Forms.GroupBox group2 = new System.Windows.Forms.GroupBox();
            group1.SuspendLayout();
            group2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // group1
            // 
            group1.AutoSize = true;
            group1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            group1.Controls.Add(this.asupSystemControl1);
            group1.Location = new System.Drawing.Point(3, 38);
            group1.Name = "group1";
            group1.Size = new System.Drawing.Size(455, 119);
            group1.TabIndex = 0;
            group1.TabStop = false;
            group1.Text = "Controller 1 Details";
            // 
            // asupSystemControl1
            // 
            this.asupSystemControl1.Location = new System.Drawing.Point(9, 17);
            this.asupSystemControl1.Name = "asupSystemControl1";
            this.asupSystemControl1.Size = new System.Drawing.Size(440, 83);
            this.asupSystemControl1.TabIndex = 0;
            this.asupSystemControl1.Transport = null;
            // 
            // group2
            // 
            group2.AutoSize = true;
            group2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            group2.Controls.Add(this.asupSystemControl2);
            group2.Location = new System.Drawing.Point(3, 166);
            group2.Name = "group2";
            group2.Size = new System.Drawing.Size(455, 121);
            group2.TabIndex = 1;
            group2.TabStop = false;
            group2.Text = "Controller 2 Details";
            // 
            // asupSystemControl2
            // 
            this.asupSystemControl2.Location = new System.Drawing.Point(9, 19);
            this.asupSystemControl2.Name = "asupSystemControl2";
            this.asupSystemControl2.Size = new System.Drawing.Size(440, 83);
            this.asupSystemControl2.TabIndex = 0;
            this.asupSystemControl2.Transport = null;
            // 
            // TransportComboBox
            // 
            this.TransportComboBox.FormattingEnabled = true;
            this.TransportComboBox.Items.AddRange(new object[] {
            "HTTP",
            "HTTPS"});
            this.TransportComboBox.Location = new System.Drawing.Point(95, 11);
            this.TransportComboBox.Name = "TransportComboBox";
            this.TransportComboBox.Size = new System.Drawing.Size(121, 21);
            this.TransportComboBox.TabIndex = 6;
            this.TransportComboBox.TextChanged += new System.EventHandler(this.TransportComboBox_TextChanged);
            // 
            // ErrorProvider
            // 
            this.ErrorProvider.ContainerControl = this;
            // 
            // transportLabel
            // 
            this.transportLabel.AutoSize = true;
            this.transportLabel.Location = new System.Drawing.Point(9, 14);
            this.transportLabel.Name = "transportLabel";
            this.transportLabel.Size = new System.Drawing.Size(52, 13);
            this.transportLabel.TabIndex = 7;
            this.transportLabel.Text = "Transport";
            // 
            // AsupSelectSystemControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.transportLabel);
            this.Controls.Add(group2);
            this.Controls.Add(this.TransportComboBox);
            this.Controls.Add(group1);
            this.Name = "AsupSelectSystemControl";
            this.Size = new System.Drawing.Size(719, 374);
            group1.ResumeLayout(false);
            group2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        private System.Windows.Forms.ComboBox TransportComboBox;
        private System.Windows.Forms.ErrorProvider ErrorProvider;
        private AsupSystemControl asupSystemControl1;
        private AsupSystemControl asupSystemControl2;
        private System.Windows.Forms.Label transportLabel;
    }
}
