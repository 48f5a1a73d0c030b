/*
 * Base of the wizard pages that edit one storage technology of a use case's provisioning options:
 * a description, an editor of labelled controls, a tooltip picture and decimal validation.
 * Subclasses add their controls in PopulateControls and bind them in CreateDataBindings.
 */
namespace GaldaLor.Synergy.EfficiencyPlugin.Interface
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using GaldaLor.Synergy.EfficiencyPlugin.Interface.Properties;
    using GaldaLor.Synergy.EfficiencyPlugin.Logic;
    using GaldaLor.Synergy.Wizard;

    public class StorageTechPropertyPage : WizardPage
    {
        protected StorageTechPropertyEditor editStorageTechProperties;
        protected ToolTip toolTip1;
        protected PictureBox pictureBox1;
        private readonly Label description;
        private readonly Label footer;
        private readonly ErrorProvider errorProvider;
        private bool optionsEnabled;

        public StorageTechPropertyPage()
            : this(null)
        {
        }

        public StorageTechPropertyPage(IUseCase useCase)
        {
            UseCase = useCase;
            Options = useCase == null ? null : useCase.WorkloadProvisioningOptions;
            toolTip1 = new ToolTip();
            errorProvider = new ErrorProvider();
            pictureBox1 = new PictureBox { Dock = DockStyle.Right, Width = 24 };
            description = new Label { Dock = DockStyle.Top, Height = 60, Text = GetDescriptionText() };
            footer = new Label { Dock = DockStyle.Bottom, Height = 40, Text = GetFooterText() };
            editStorageTechProperties = new StorageTechPropertyEditor { Dock = DockStyle.Fill };
            Controls.Add(editStorageTechProperties);
            Controls.Add(pictureBox1);
            Controls.Add(description);
            Controls.Add(footer);
        }

        public IUseCase UseCase { get; private set; }

        public UseCaseProvisioningOptions Options { get; private set; }

        /// <summary>Whether the use case uses this technology; the technology selection page sets it.</summary>
        public virtual bool OptionsEnabled
        {
            get { return optionsEnabled; }
            set { optionsEnabled = value; }
        }

        public virtual void CancelCurrentEdit()
        {
        }

        public virtual void EndCurrentEdit()
        {
        }

        protected virtual void PopulateControls()
        {
        }

        protected virtual void CreateDataBindings()
        {
        }

        protected virtual string GetToolTipText()
        {
            return string.Empty;
        }

        protected virtual string GetDescriptionText()
        {
            return string.Empty;
        }

        protected virtual string GetFooterText()
        {
            return string.Empty;
        }

        /// <summary>True when the control's text is a number from min to max; otherwise the control shows an error.</summary>
        protected bool ValidateDecimal(Control control, decimal min, decimal max)
        {
            decimal value;
            bool valid = decimal.TryParse(control.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out value) && value >= min && value <= max;
            errorProvider.SetError(control, valid ? string.Empty : string.Format(Resources.ValidateDecimal_Error, min, max));
            return valid;
        }

        /// <summary>Breaks a long tooltip into lines of about 60 characters at word boundaries.</summary>
        protected string SplitToolTipText(string text)
        {
            var result = new StringBuilder();
            int lineLength = 0;
            foreach (string word in (text ?? string.Empty).Split(' '))
            {
                if (lineLength > 0 && lineLength + word.Length > 60)
                {
                    result.AppendLine();
                    lineLength = 0;
                }
                else if (lineLength > 0)
                {
                    result.Append(' ');
                    lineLength++;
                }
                result.Append(word);
                lineLength += word.Length;
            }
            return result.ToString();
        }
    }

    /// <summary>Rows of caption and control; commits or rolls back the controls' bindings together.</summary>
    public class StorageTechPropertyEditor : TableLayoutPanel
    {
        public StorageTechPropertyEditor()
        {
            ColumnCount = 2;
            AutoScroll = true;
        }

        public Control AddItem(string label, Control control)
        {
            return AddItem(label, control, true);
        }

        /// <summary>Adds a row and returns its caption, enabled like the control.</summary>
        public Control AddItem(string label, Control control, bool enabled)
        {
            var caption = new Label { Text = label, AutoSize = true, Enabled = enabled };
            control.Enabled = enabled;
            Controls.Add(caption, 0, RowCount);
            Controls.Add(control, 1, RowCount);
            RowCount++;
            return caption;
        }

        public void CancelCurrentEdit()
        {
            foreach (Binding binding in Controls.Cast<Control>().SelectMany(c => c.DataBindings.Cast<Binding>()))
            {
                binding.ReadValue();
            }
        }

        public void EndCurrentEdit()
        {
            foreach (Binding binding in Controls.Cast<Control>().SelectMany(c => c.DataBindings.Cast<Binding>()))
            {
                binding.WriteValue();
            }
        }
    }
}
