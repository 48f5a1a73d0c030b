using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using GaldaLor.Synergy.QuickPlatformSelector.ViewModel;
using System.Windows.Input;

namespace GaldaLor.Synergy.QuickPlatformSelector.View
{
    /// <summary>
    /// Interaction logic for StorageRequirementView.xaml
    /// </summary>
    public partial class StorageRequirementView : UserControl
    {
        public StorageRequirementView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Standard version of validating and updating the capacity
        /// </summary>
        private void TxtCapacity_KeyUp(object sender, KeyEventArgs e)
        {
            // Holds the capacity within 1 and MaximumCapacityDefault, then moves the slider to
            // match. Empty or unparsable text resets to 1.
            TextBox textBox = (TextBox)sender;

            double capacity = 0;

            try
            {
                // we need to test to see that the input value is within bounds
                capacity = Convert.ToDouble(textBox.Text);
                // Zero is raised to 1, so the requested capacity is never below one unit.
                if (capacity < 1)
                {
                    textBox.Text = "1";
                }
                else if (capacity > (double)StorageRequirementViewModel.MaximumCapacityDefault)
                {
                    textBox.Text = StorageRequirementViewModel.MaximumCapacityDefault.ToString();
                }

            }
            catch (FormatException)
            {
                // if the contents of the textbox are invalid, we'll reset it.
                textBox.Text = "1";
            }

            // calculate the capacity and update the slider value
            capacity = Convert.ToDouble(textBox.Text);
            // Parsing the clamped text again keeps the slider within 1 and MaximumCapacityDefault.
            this.sldRequestedCapacity.Value = capacity;
        }

        private void TxtCapacity_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = false;
            foreach (char myChar in e.Text.ToCharArray())
            {
                // Only digits pass here, so a typed capacity never contains a decimal separator.
                if (!Char.IsNumber(myChar))
                {
                    e.Handled = true;
                    break;
                }
            }

        }
    }
}
