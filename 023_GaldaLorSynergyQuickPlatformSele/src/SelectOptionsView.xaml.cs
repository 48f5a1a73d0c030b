using System;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.QuickPlatformSelector.ViewModel;
using System.Windows.Input;

namespace GaldaLor.Synergy.QuickPlatformSelector.View
{
    /// <summary>
    /// Interaction logic for SelectOptionsView.xaml
    /// </summary>
    public partial class SelectOptionsView : UserControl
    {
        public SelectOptionsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only allow numbers to be entered in the textbox
        /// </summary>
        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = false;
            foreach (char myChar in e.Text.ToCharArray())
            {
                // A single non-digit rejects the whole composed text. Char.IsNumber also passes
                // non-ASCII numerals, which the later parse resets to 0.
                if (!Char.IsNumber(myChar))
                {
                    e.Handled = true;
                    break;
                }
            }
        }

        private void SnapshotReservePercent_KeyUp(object sender, KeyEventArgs e)
        {
            // Snapshot reserve is held within 0 to 90.
            ValidatePercentageTextBox(sender, 90);
        }

        private void FractionalReservePercent_KeyUp(object sender, KeyEventArgs e)
        {
            // Fractional reserve is held within 0 to 100.
            ValidatePercentageTextBox(sender, 100);
        }

        private void DeduplicationSavingsPercent_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Runs on every key release and rewrites the text in place. Empty or unparsable text
        /// resets to 0.
        /// </summary>
        private void ValidatePercentageTextBox(object sender, int maxSupportedValue)
        {
            TextBox textBox = (TextBox)sender;

            long value = 0;

            try
            {
                // test to see that the input value is valid
                value = Convert.ToInt32(textBox.Text);
                if (value < 0)
                {
                    textBox.Text = "0";
                }
                else if (value > maxSupportedValue)
                {
                    // For example, 95 typed in the snapshot box becomes 90.
                    textBox.Text = Convert.ToString(maxSupportedValue);
                }

            }
            catch (FormatException)
            {
                // if the contents of the textbox are invalid, we'll reset it.
                textBox.Text = "0";
            }
            catch (OverflowException)
            {
                // values too large to hold are clamped to the nearest bound.
                textBox.Text = textBox.Text.TrimStart().StartsWith("-") ? "0" : Convert.ToString(maxSupportedValue);
            }
        }

    }
}
