/*
 * Provides the editing page for a workload's thin-provisioning settings: an on/off checkbox plus
 * two percentage text boxes. The constructor builds the controls, adds them to the shared property
 * editor inherited from StorageTechPropertyPage, and binds each one to the ThinProvisioning object
 * of the page's Options. Every edit is written straight back to that object. The Validating
 * handlers limit the two percentages to the ranges passed to ValidateDecimal. Commit and rollback
 * go first through the base page and then through the property editor.
 */
namespace GaldaLor.Synergy.EfficiencyPlugin.Interface
{
    using System.Windows.Forms;
    using GaldaLor.Synergy.EfficiencyPlugin.Logic;
    using GaldaLor.Synergy.EfficiencyPlugin.Interface.Properties;
    using System.ComponentModel;

    /// <summary>This class is a very thin layer between PropertyPage and StorageTechPropertyPage.</summary>
    public class ThinProvisioningPropertyPage : StorageTechPropertyPage
    {
        /// <summary>Thin provisioning checkbox.</summary>
        private CheckBox checkBox_ThinProvisioningEnabled;

        /// <summary>Expected free space text box.</summary>
        private TextBox textBox_ExpectedFreeSpace;

        /// <summary>Free space proportion/thin provisioned thin provisioning text box.</summary>
        private TextBox textBox_FreeSpaceProportionToThinProvision;

        /// <summary>Required designer variable.</summary>
        private System.ComponentModel.IContainer components;

        /// <summary>Initializes a new instance of the ThinProvisioningPropertyPage class.</summary>
        public ThinProvisioningPropertyPage()
            : this(null)
        {
        }

        /// <summary>Initializes a new instance of the ThinProvisioningPropertyPage class.</summary>
        /// <param name="useCase">Use case associated with the storage tech.</param>
        public ThinProvisioningPropertyPage(IUseCase useCase)
            : base(useCase)
        {
            // Layout is suspended for the whole build so the controls added below are laid out
            // once, on ResumeLayout, instead of after each addition.
            this.SuspendLayout();
            this.InitializeComponent();
            // The controls must exist before CreateDataBindings runs, because it adds bindings to
            // these fields; swapping the two calls would bind to null controls.
            this.PopulateControls();
            this.CreateDataBindings();
            this.ResumeLayout();
        }

#region public and protected members

        /// <summary>Gets or sets a value indicating whether the storage technology is enabled.</summary>
        public override bool OptionsEnabled
        {
            get
            {
                // This reads the same ThinProvisioning flag that the checkbox is bound to, so a
                // change through this property and a click on the checkbox update one shared
                // value.
                return this.Options.ThinProvisioning.GaldaLor_UseThinProvisioning;
            }

            set
            {
                this.Options.ThinProvisioning.GaldaLor_UseThinProvisioning = value;
            }
        }

        /// <summary>Cancels the current edit.</summary>
        public override void CancelCurrentEdit()
        {
            // The base page's edit is rolled back first and then the property editor's;
            // EndCurrentEdit below commits in the same order.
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
            this.checkBox_ThinProvisioningEnabled = new CheckBox();
            string label = Resources.ThinProv_Label_ThinProvisioningEnabled;
            this.editStorageTechProperties.AddItem(label, this.checkBox_ThinProvisioningEnabled);
            // Each control is added to the property editor under its resource label, and its
            // Validating handler is attached so input is checked when focus leaves the control.
            this.checkBox_ThinProvisioningEnabled.Validating += this.CheckBox_ThinProvisioningEnabled_Validating;

            this.textBox_ExpectedFreeSpace = new TextBox();
            label = Resources.ThinProv_Label_ExpectedFreeSpace;
            this.editStorageTechProperties.AddItem(label, this.textBox_ExpectedFreeSpace);
            this.textBox_ExpectedFreeSpace.Validating += this.TextBox_ExpectedFreeSpace_Validating;

            this.textBox_FreeSpaceProportionToThinProvision = new TextBox();
            label = Resources.ThinProv_Label_FreeSpaceProportionToThinProvision;
            this.editStorageTechProperties.AddItem(label, this.textBox_FreeSpaceProportionToThinProvision);
            this.textBox_FreeSpaceProportionToThinProvision.Validating += this.TextBox_FreeSpaceProportionToThinProvision_Validating;

            // The tooltip is attached to the picture box even though the picture box is hidden on
            // the next line.
            this.toolTip1.SetToolTip(this.pictureBox1, this.SplitToolTipText(this.GetToolTipText()));

            // the picture box is hidden
            this.pictureBox1.Visible = false;
        }

        /// <summary>Creates data bindings.</summary>
        protected override void CreateDataBindings()
        {
            // When the page was built without a use case, Options may be missing, and the controls
            // are then left unbound.
            if (this.Options != null)
            {
                // With OnPropertyChanged, every change to Checked or Text is pushed into
                // ThinProvisioning at once rather than when the control loses focus, so the model
                // can hold values that validation later rejects.
                this.checkBox_ThinProvisioningEnabled.DataBindings.Add("Checked", this.Options.ThinProvisioning, "GaldaLor_UseThinProvisioning", false, DataSourceUpdateMode.OnPropertyChanged);
                this.textBox_ExpectedFreeSpace.DataBindings.Add("Text", this.Options.ThinProvisioning, "ExpectedFreeSpace_Pct", false, DataSourceUpdateMode.OnPropertyChanged);
                this.textBox_FreeSpaceProportionToThinProvision.DataBindings.Add("Text", this.Options.ThinProvisioning, "GaldaLor_FreeSpaceProportionToThinProvision", false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }

        /// <summary>Gets the tool tip text.</summary>
        /// <returns>The string is the tool tip text.</returns>
        protected override string GetToolTipText()
        {
            return Resources.ThinProv_Tooltip;
        }

        /// <summary>Gets the text description of the use case.</summary>
        /// <returns>The string is the description.</returns>
        protected override string GetDescriptionText()
        {
            return Resources.ThinProv_Description;
        }

#endregion

#region private members

        /// <summary>Method for <see cref="CheckBox" />s <see cref="Control.Validating" /> event.</summary>
        /// <param name="sender">The object that sent the event.</param>
        /// <param name="e"><see cref="CancelEventArgs" /> associated with the event.</param>
        private void CheckBox_ThinProvisioningEnabled_Validating(object sender, CancelEventArgs e)
        {
            // The checkbox can only be on or off, so it always passes validation.
            e.Cancel = false;
        }

        /// <summary>Method for <see cref="TextBox" />s <see cref="TextBox.Validating" /> event.</summary>
        /// <param name="sender">The object that sent the event.</param>
        /// <param name="e"><see cref="CancelEventArgs" /> associated with the event.</param>
        private void TextBox_ExpectedFreeSpace_Validating(object sender, CancelEventArgs e)
        {
            // The expected free space must pass ValidateDecimal with a range of 0 to 90; a false
            // result sets Cancel, which in Windows Forms keeps focus in the text box.
            e.Cancel = !this.ValidateDecimal(sender as Control, new decimal(0), new decimal(90));
        }

        /// <summary>Method for <see cref="TextBox" />s <see cref="TextBox.Validating" /> event.</summary>
        /// <param name="sender">The object that sent the event.</param>
        /// <param name="e"><see cref="CancelEventArgs" /> associated with the event.</param>
        private void TextBox_FreeSpaceProportionToThinProvision_Validating(object sender, CancelEventArgs e)
        {
            // This proportion is checked against a range of 0 to 100 instead of 0 to 90.
            e.Cancel = !this.ValidateDecimal(sender as Control, new decimal(0), new decimal(100));
        }

#endregion

#region autogenerated items

        /// <summary>Clean up any resources being used.</summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose call, and only if
            // InitializeComponent has created it.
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
