/*
 * Provides the editing page for a workload's deduplication and compression settings: two
 * checkboxes and three percentage text boxes, each added to the inherited property editor. The
 * checkboxes are bound to flags on Options, while the three percentages are bound to properties of
 * the use case. The compression controls and their labels are enabled only when the workload
 * offers compression. Turning that option off also clears the compression checkbox. Each
 * percentage must pass ValidateDecimal with a range of 0 to 100 before focus can leave its box.
 */
namespace GaldaLor.Synergy.EfficiencyPlugin.Interface
{
    using System;
    using System.Windows.Forms;
    using GaldaLor.Synergy.EfficiencyPlugin.Logic;
    using GaldaLor.Synergy.EfficiencyPlugin.Interface.Properties;
    using System.ComponentModel;

    /// <summary>This class is a very thin layer between PropertyPage and StorageTechPropertyPage.</summary>
    public class DeDuplicationPropertyPage : StorageTechPropertyPage
    {
        /// <summary>Deduplication enabled checkbox.</summary>
        private CheckBox checkBox_DeDupEnabled;

        /// <summary>Compression enabled checkbox.</summary>
        private CheckBox checkBox_CompressionEnabled;

        /// <summary>Compression text box.</summary>
        private TextBox textBox_Compression;

        /// <summary>Combination of Compression and deduplication text box.</summary>
        private TextBox textBox_CompressionAndDeduplication;

        private Label lblCompressionEnabled;
        private Label lblCompression;
        private Label lblCompressionAndDeduplication;

        /// <summary>Internal duplication text box.</summary>
        private TextBox textBox_InternalDuplication;

        /// <summary>Required designer variable.</summary>
        private System.ComponentModel.IContainer components;

        /// <summary>Initializes a new instance of the DeDuplicationPropertyPage class.</summary>
        public DeDuplicationPropertyPage()
            : this(null)
        {
        }

        /// <summary>Initializes a new instance of the DeDuplicationPropertyPage class.</summary>
        /// <param name="useCase">Use case associated with the storage tech.</param>
        public DeDuplicationPropertyPage(IUseCase useCase)
            : base(useCase)
        {
            this.SuspendLayout();
            this.InitializeComponent();
            this.PopulateControls();
            // Compression availability is applied after the controls and labels exist, because
            // EnableDisableCompressionOption changes their Enabled state. It is applied before the
            // bindings are created, so the unchecking done for an unavailable option does not
            // reach Options here.
            if (useCase != null)
            {
                this.EnableDisableCompressionOption(useCase.WorkloadProvisioningOptions.CompressionOptionAvailable);
            }
            this.CreateDataBindings();
            this.ResumeLayout();
        }

#region public and protected members

        /// <summary>Gets or sets a value indicating whether the storage technology is enabled.</summary>
        public override bool OptionsEnabled
        {
            get
            {
                // The page counts as enabled when either deduplication or compression is switched
                // on.
                return this.Options.GaldaLor_UseDeDuplication || this.Options.GaldaLor_UseCompression;
            }

            // The setter stores nothing, so the enabled state always comes from the two bound
            // flags.
            set
            {
            }
        }

        /// <summary>Cancels the current edit.</summary>
        public override void CancelCurrentEdit()
        {
            // The base page's edit is rolled back first and then the property editor's;
            // EndCurrentEdit commits in the same order.
            base.CancelCurrentEdit();
            this.editStorageTechProperties.CancelCurrentEdit();
        }

        /// <summary>Ends the current edit.</summary>
        public override void EndCurrentEdit()
        {
            base.EndCurrentEdit();
            this.editStorageTechProperties.EndCurrentEdit();
        }

        /// <summary>Populates with controls.</summary>
        protected override void PopulateControls()
        {
            // Without a use case, as from the designer, there are no Options and compression
            // counts as unavailable.
            bool compressionAvailable = this.Options != null && this.Options.CompressionOptionAvailable;
            this.checkBox_DeDupEnabled = new CheckBox();
            this.checkBox_CompressionEnabled = new CheckBox();
            this.textBox_InternalDuplication = new TextBox();
            this.textBox_Compression = new TextBox();
            this.textBox_CompressionAndDeduplication = new TextBox();

            string label = Resources.DeDup_Label_DeDupEnabled;
            this.editStorageTechProperties.AddItem(label, this.checkBox_DeDupEnabled);

            label = Resources.DeDup_Label_CompressionEnabled;
            // This AddItem overload also receives whether compression is available. The returned
            // item is kept as a Label, so EnableDisableCompressionOption can later enable or
            // disable the caption together with its control. Deduplication and internal
            // duplication use the two-argument form and keep no label.
            this.lblCompressionEnabled = this.editStorageTechProperties.AddItem(label, this.checkBox_CompressionEnabled, compressionAvailable) as Label;

            label = Resources.GenericUseCase_Label_InternalDuplication;
            this.editStorageTechProperties.AddItem(label, this.textBox_InternalDuplication);

            label = Resources.GenericUseCase_Label_Compression;
            this.lblCompression = this.editStorageTechProperties.AddItem(label, this.textBox_Compression, compressionAvailable) as Label;

            label = Resources.GenericUseCase_Label_CompressionAndDeduplication;
            this.lblCompressionAndDeduplication = this.editStorageTechProperties.AddItem(label, this.textBox_CompressionAndDeduplication, compressionAvailable) as Label;

            // The handlers are attached only after all five controls have been added, so every
            // control exists before any handler can be raised.
            this.checkBox_DeDupEnabled.Validating += this.CheckBox_DeDupEnabled_Validating;
            this.checkBox_CompressionEnabled.Validating += this.CheckBox_CompressionEnabled_Validating;
            this.textBox_InternalDuplication.Validating += this.TextBox_InternalDuplication_Validating;
            this.textBox_Compression.Validating += this.TextBox_Compression_Validating;
            this.textBox_CompressionAndDeduplication.Validating += this.TextBox_CompressionAndDeduplication_Validating;
            // These three lines set the same Enabled state that the constructor then sets again
            // through EnableDisableCompressionOption, which also covers the labels.
            this.checkBox_CompressionEnabled.Enabled = compressionAvailable;
            this.textBox_Compression.Enabled = compressionAvailable;
            this.textBox_CompressionAndDeduplication.Enabled = compressionAvailable;

            this.toolTip1.SetToolTip(this.pictureBox1, this.SplitToolTipText(this.GetToolTipText()));

            // the picture box is hidden
            this.pictureBox1.Visible = false;
        }

        /// <summary>Creates data bindings.</summary>
        protected override void CreateDataBindings()
        {
            // Only the checkbox bindings depend on Options; with no Options the checkboxes stay
            // unbound.
            if (this.Options != null)
            {
                this.checkBox_DeDupEnabled.DataBindings.Add("Checked", this.Options, "GaldaLor_UseDeDuplication", false, DataSourceUpdateMode.OnPropertyChanged);
                this.checkBox_CompressionEnabled.DataBindings.Add("Checked", this.Options, "GaldaLor_UseCompression", false, DataSourceUpdateMode.OnPropertyChanged);
            }

            // The percentage boxes are bound to UseCase itself rather than to Options, and these
            // bindings are added whether or not Options exists.
            this.textBox_InternalDuplication.DataBindings.Add("Text", this.UseCase, "InternalDuplication_Percent", false, DataSourceUpdateMode.OnPropertyChanged);
            this.textBox_Compression.DataBindings.Add("Text", this.UseCase, "Compression_Percent", false, DataSourceUpdateMode.OnPropertyChanged);
            this.textBox_CompressionAndDeduplication.DataBindings.Add("Text", this.UseCase, "DeduplicationPlusCompression_Percent", false, DataSourceUpdateMode.OnPropertyChanged);
        }

        /// <summary>Gets the tool tip text.</summary>
        /// <returns>The string is the tool tip text.</returns>
        protected override string GetToolTipText()
        {
            return Resources.DeDup_Tooltip;
        }

        /// <summary>Gets the text description of the use case.</summary>
        /// <returns>The string is the description.</returns>
        protected override string GetDescriptionText()
        {
            // The deduplication and compression descriptions are joined with one blank line
            // between them.
            return Resources.DeDup_Description + Environment.NewLine + Environment.NewLine + Resources.Compression_Description;
        }

        /// <summary>
        /// Supplies the footer text, taken from the compression information resource string.
        /// </summary>
        protected override string GetFooterText()
        {
            return Resources.Compression_SSET_Information;
        }

#endregion

#region private members

        /// <summary>Method for <see cref="CheckBox" />s <see cref="Control.Validating" /> event.</summary>
        /// <param name="sender">The object that sent the event.</param>
        /// <param name="e"><see cref="CancelEventArgs" /> associated with the event.</param>
        private void CheckBox_DeDupEnabled_Validating(object sender, CancelEventArgs e)
        {
            // A checkbox value is always accepted.
            e.Cancel = false;
        }

        /// <summary>Method for <see cref="CheckBox" />s <see cref="Control.Validating" /> event.</summary>
        /// <param name="sender">The object that sent the event.</param>
        /// <param name="e"><see cref="CancelEventArgs" /> associated with the event.</param>
        private void CheckBox_CompressionEnabled_Validating(object sender, CancelEventArgs e)
        {
            e.Cancel = false;
        }

        /// <summary>Method for <see cref="TextBox" />s <see cref="TextBox.Validating" /> event.</summary>
        /// <param name="sender">The object that sent the event.</param>
        /// <param name="e"><see cref="CancelEventArgs" /> associated with the event.</param>
        private void TextBox_InternalDuplication_Validating(object sender, CancelEventArgs e)
        {
            // Internal duplication must pass ValidateDecimal with a range of 0 to 100; a failure
            // cancels validation and keeps focus in the box.
            e.Cancel = !this.ValidateDecimal(sender as Control, new decimal(0), new decimal(100));
        }

        /// <summary>Method for <see cref="TextBox" />s <see cref="TextBox.Validating" /> event.</summary>
        /// <param name="sender">The object that sent the event.</param>
        /// <param name="e"><see cref="CancelEventArgs" /> associated with the event.</param>
        private void TextBox_Compression_Validating(object sender, CancelEventArgs e)
        {
            e.Cancel = !this.ValidateDecimal(sender as Control, new decimal(0), new decimal(100));
        }

        /// <summary>Method for <see cref="TextBox" />s <see cref="TextBox.Validating" /> event.</summary>
        /// <param name="sender">The object that sent the event.</param>
        /// <param name="e"><see cref="CancelEventArgs" /> associated with the event.</param>
        private void TextBox_CompressionAndDeduplication_Validating(object sender, CancelEventArgs e)
        {
            e.Cancel = !this.ValidateDecimal(sender as Control, new decimal(0), new decimal(100));
        }

        /// <summary>
        /// Enables or disables the compression checkbox, both compression text boxes and their
        /// three labels together. The labels must already be set by PopulateControls.
        /// </summary>
        public void EnableDisableCompressionOption(bool available)
        {
            this.lblCompressionEnabled.Enabled = available;
            this.lblCompression.Enabled = available;
            this.lblCompressionAndDeduplication.Enabled = available;

            this.checkBox_CompressionEnabled.Enabled = available;
            this.textBox_Compression.Enabled = available;
            this.textBox_CompressionAndDeduplication.Enabled = available;

            // When compression is not available, its checkbox is also cleared. Once bindings
            // exist, this pushes false into GaldaLor_UseCompression through the OnPropertyChanged
            // binding.
            if (available.Equals(false))
            {
                this.checkBox_CompressionEnabled.Checked = false;
            }
        }

        #endregion

        #region autogenerated items

        /// <summary>Clean up any resources being used.</summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose call.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }
        #endregion
    }
}
