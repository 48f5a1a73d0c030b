/*
 * Code-behind for the aggregate editor that keeps its numeric text boxes in range and adjusts its
 * controls when options change. Number boxes refuse non-digit typing, then clamp their text on
 * key-up to the maximum of a matching slider. The 32/64-bit choices re-read the requested size
 * slider's bound maximum. The sync-mirror checkbox changes the disk slider's tick spacing, and a
 * button toggles its own label between two drive-list captions.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for AggregateDetailsView.xaml
    /// </summary>
    public partial class AggregateDetailsView : UserControl
    {
        public AggregateDetailsView()
        {
            InitializeComponent();
            // Sets the starting caption; ShowDriveOption_Click compares against this exact text,
            // so the two must stay identical.
            showDriveOption.Content = "Show All Drive Models";
        }


        private void NumberTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The whole composition is rejected if any character fails Char.IsNumber, which also
            // accepts non-ASCII numeric characters; an all-digit input passes through.
            e.Handled = false;
            foreach (char inputChar in e.Text.ToCharArray())
            {
                if (!Char.IsNumber(inputChar))
                {
                    e.Handled = true;
                    break;
                }
            }
        }

        private void AggregateDiskCountText_KeyUp(object sender, KeyEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            // Each key-up handler clamps against its own slider's Maximum, which is read at that
            // moment.
            EnsureNumberTextBoxInputLimit(textBox, 0, AggregateDiskCountSlider.Maximum);
        }

        private void Is32Bit_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Both bitness choices share one refresh, because either one can change the requested
            // size maximum.
            RefreshAffectedProperty();
        }

        private void Is64Bit_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            RefreshAffectedProperty();
        }

        private void RefreshAffectedProperty()
        {
            // Work around binding not firing when Maximum property is changed

            // Get the Maximum property
            System.Windows.Data.BindingExpression maximumBindingExpression = RequestedSizeSlider.GetBindingExpression(Slider.MaximumProperty);

            // Make sure there is an actual binding
            if (maximumBindingExpression != null)
            {
                // Update the binding for that property of the FrameworkElement
                maximumBindingExpression.UpdateTarget();
            }
        }

        private void Syncmirror_checkbox_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // A null (indeterminate) IsChecked counts as unchecked and gives spacing 1.
            AggregateDiskCountSlider.TickFrequency = syncmirror_checkbox.IsChecked == true ? 2 : 1;
        }

        private void RequestSizeTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            EnsureNumberTextBoxInputLimit(textBox, 0, RequestedSizeSlider.Maximum);
        }

        private void CachedDiskCountText_KeyUp(object sender, KeyEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            EnsureNumberTextBoxInputLimit(textBox, 0, AggregateSSDCountSlider.Maximum);
        }

        private void EnsureNumberTextBoxInputLimit(TextBox textBox, double min, double max)
        {
            double number = 0;
            try
            {
                // Empty or non-numeric text throws FormatException here and is reset to "0". For
                // example, with max 24, "30" becomes "24" and "-3" becomes "0".
                number = Convert.ToDouble(textBox.Text);

                if (number < min)
                {
                    textBox.Text = min.ToString();
                }
                else if (number > max)
                {
                    textBox.Text = max.ToString();
                }
            }
            catch (FormatException)
            {
                textBox.Text = "0";
            }

            number = Convert.ToDouble(textBox.Text);
        }

        private void ShowDriveOption_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Any other caption is left unchanged, so a click only toggles between the two known
            // strings.
            if ((string)showDriveOption.Content == "Show All Drive Models")
            {
                showDriveOption.Content = "Show Attached Drives Only";
            }
            else if ((string)showDriveOption.Content == "Show Attached Drives Only")
            {
                showDriveOption.Content = "Show All Drive Models";
            }
        }
    }
}
