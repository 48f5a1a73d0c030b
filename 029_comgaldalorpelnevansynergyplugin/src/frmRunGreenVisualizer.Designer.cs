namespace com.galdalor.pelnevan.synergy.plugins.greenVisualizer
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class frmRunGreenVisualizer : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        [System.Runtime.CompilerServices.AccessedThroughProperty("lytForm")]
        private System.Windows.Forms.TableLayoutPanel _lytForm;
        [System.Runtime.CompilerServices.AccessedThroughProperty("imgInfo")]
        private System.Windows.Forms.PictureBox _imgInfo;
        [System.Runtime.CompilerServices.AccessedThroughProperty("lblTitle")]
        private System.Windows.Forms.Label _lblTitle;
        [System.Runtime.CompilerServices.AccessedThroughProperty("lblMessage1")]
        private System.Windows.Forms.Label _lblMessage1;
        [System.Runtime.CompilerServices.AccessedThroughProperty("lblMessage2")]
        private System.Windows.Forms.Label _lblMessage2;
        [System.Runtime.CompilerServices.AccessedThroughProperty("RunGreenVisualizerButton")]
        private System.Windows.Forms.Button _RunGreenVisualizerButton;
        [System.Runtime.CompilerServices.AccessedThroughProperty("CancelButton")]
        private System.Windows.Forms.Button _CancelButton;

        public frmRunGreenVisualizer()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        // Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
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

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRunGreenVisualizer));
            this._lytForm = new System.Windows.Forms.TableLayoutPanel();
            this._imgInfo = new System.Windows.Forms.PictureBox();
            this._lblMessage1 = new System.Windows.Forms.Label();
            this._lblMessage2 = new System.Windows.Forms.Label();
            this._lblTitle = new System.Windows.Forms.Label();
            this._RunGreenVisualizerButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._lytForm.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._imgInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // lytForm
            // 
            this._lytForm.ColumnCount = 4;
            this._lytForm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._lytForm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20f));
            this._lytForm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50f));
            this._lytForm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50f));
            this._lytForm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20f));
            this._lytForm.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20f));
            this._lytForm.Controls.Add(this._imgInfo, 0, 0);
            this._lytForm.Controls.Add(this._lblMessage1, 0, 2);
            this._lytForm.Controls.Add(this._lblMessage2, 0, 4);
            this._lytForm.Controls.Add(this._lblTitle, 2, 0);
            this._lytForm.Controls.Add(this._RunGreenVisualizerButton, 2, 6);
            this._lytForm.Controls.Add(this._CancelButton, 3, 6);
            this._lytForm.Dock = System.Windows.Forms.DockStyle.Fill;
            this._lytForm.Location = new System.Drawing.Point(0, 0);
            this._lytForm.Margin = new System.Windows.Forms.Padding(3, 3, 3, 10);
            this._lytForm.Name = "lytForm";
            this._lytForm.RowCount = 7;
            this._lytForm.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._lytForm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));
            this._lytForm.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._lytForm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));
            this._lytForm.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._lytForm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20f));
            this._lytForm.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
            this._lytForm.Size = new System.Drawing.Size(566, 380);
            this._lytForm.TabIndex = 0;
            // 
            // imgInfo
            // 
            this._imgInfo.Image = ((System.Drawing.Image)(resources.GetObject("imgInfo.Image")));
            this._imgInfo.Location = new System.Drawing.Point(5, 4);
            this._imgInfo.Margin = new System.Windows.Forms.Padding(5, 4, 5, 4);
            this._imgInfo.Name = "imgInfo";
            this._imgInfo.Size = new System.Drawing.Size(48, 48);
            this._imgInfo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._imgInfo.TabIndex = 45;
            this._imgInfo.TabStop = false;
            // 
            // lblMessage1
            // 
            this._lblMessage1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lblMessage1.AutoSize = true;
            this._lytForm.SetColumnSpan(this._lblMessage1, 4);
            this._lblMessage1.Location = new System.Drawing.Point(10, 76);
            this._lblMessage1.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this._lblMessage1.Name = "lblMessage1";
            this._lblMessage1.Size = new System.Drawing.Size(546, 105);
            this._lblMessage1.TabIndex = 1;
            this._lblMessage1.Text = resources.GetString("lblMessage1.Text");
            // 
            // lblMessage2
            // 
            this._lblMessage2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lblMessage2.AutoSize = true;
            this._lytForm.SetColumnSpan(this._lblMessage2, 4);
            this._lblMessage2.Location = new System.Drawing.Point(10, 201);
            this._lblMessage2.Margin = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this._lblMessage2.Name = "lblMessage2";
            this._lblMessage2.Size = new System.Drawing.Size(546, 84);
            this._lblMessage2.TabIndex = 2;
            this._lblMessage2.Text = resources.GetString("lblMessage2.Text");
            // 
            // lblTitle
            // 
            this._lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._lblTitle.AutoSize = true;
            this._lytForm.SetColumnSpan(this._lblTitle, 2);
            this._lblTitle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblTitle.Location = new System.Drawing.Point(98, 0);
            this._lblTitle.Margin = new System.Windows.Forms.Padding(20, 0, 3, 0);
            this._lblTitle.Name = "lblTitle";
            this._lblTitle.Size = new System.Drawing.Size(465, 56);
            this._lblTitle.TabIndex = 0;
            this._lblTitle.Text = "You have selected the \"Green Visualizer\" tool.";
            this._lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // RunGreenVisualizerButton
            // 
            this._RunGreenVisualizerButton.AutoSize = true;
            this._RunGreenVisualizerButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._RunGreenVisualizerButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._RunGreenVisualizerButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._RunGreenVisualizerButton.Location = new System.Drawing.Point(81, 308);
            this._RunGreenVisualizerButton.Name = "RunGreenVisualizerButton";
            this._RunGreenVisualizerButton.Size = new System.Drawing.Size(191, 33);
            this._RunGreenVisualizerButton.TabIndex = 3;
            this._RunGreenVisualizerButton.Text = "Run Green Visualizer";
            this._RunGreenVisualizerButton.UseVisualStyleBackColor = true;
            // 
            // CancelButton
            // 
            this._CancelButton.AutoSize = true;
            this._CancelButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._CancelButton.Location = new System.Drawing.Point(325, 308);
            this._CancelButton.Name = "CancelButton";
            this._CancelButton.Size = new System.Drawing.Size(78, 33);
            this._CancelButton.TabIndex = 4;
            this._CancelButton.Text = "Cancel";
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // frmRunGreenVisualizer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)0), ((int)103), ((int)197));
            this.ClientSize = new System.Drawing.Size(566, 380);
            this.Controls.Add(this._lytForm);
            this.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRunGreenVisualizer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Run Green Visualizer?";
            this._lytForm.ResumeLayout(false);
            this._lytForm.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._imgInfo)).EndInit();
            this.ResumeLayout(false);

        }

        internal virtual System.Windows.Forms.TableLayoutPanel lytForm
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._lytForm;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                this._lytForm = value;
            }
        }

        internal virtual System.Windows.Forms.PictureBox imgInfo
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._imgInfo;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                this._imgInfo = value;
            }
        }

        internal virtual System.Windows.Forms.Label lblTitle
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._lblTitle;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                this._lblTitle = value;
            }
        }

        internal virtual System.Windows.Forms.Label lblMessage1
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._lblMessage1;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                this._lblMessage1 = value;
            }
        }

        internal virtual System.Windows.Forms.Label lblMessage2
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._lblMessage2;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                this._lblMessage2 = value;
            }
        }

        internal virtual System.Windows.Forms.Button RunGreenVisualizerButton
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._RunGreenVisualizerButton;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                this._RunGreenVisualizerButton = value;
            }
        }

        internal virtual System.Windows.Forms.Button CancelButton
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._CancelButton;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                this._CancelButton = value;
            }
        }
    }
}
