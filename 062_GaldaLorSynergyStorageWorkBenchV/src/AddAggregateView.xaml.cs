/*
 * Keeps a form's drive-count text box numeric and in step with DiskCountSlider. The
 * PreviewTextInput handlers cancel any typed text that holds a non-numeric character. The KeyUp
 * handler then parses the text, checks it against the slider's bounds and moves the slider when
 * the value fits. It also sets IsDriveCountValid on the DataContext, which must be an
 * AddAggregateViewModel or the cast throws.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace GaldaLor.Synergy.StorageWorkBench.View
{
    public partial class AddAggregateView : UserControl
    {
        public AddAggregateView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handled starts false, so only a chunk with a non-numeric character is blocked: "7"
        /// passes and "7a" is rejected whole. Char.IsNumber accepts any Unicode numeric character.
        /// </summary>
        private void RaidSizeStr_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            //Text Change event.
            e.Handled = false;
            char[] event_numbers = e.Text.ToCharArray();
            foreach (char number in event_numbers)
            {
                if (!Char.IsNumber(number))
                {
                    e.Handled = true;
                }
            }

        }
        private void DiskCountStr_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            //Text Change event.
            e.Handled = false;
            char[] event_numbers = e.Text.ToCharArray();
            foreach (char number in event_numbers)
            {
                if (!Char.IsNumber(number))
                {
                    e.Handled = true;
                }
            }

        }

        private void DiskCountStr_KeyUp(object sender, KeyEventArgs e)
        {
            TextBox DiskCountStr = (TextBox)sender;
            double diskCountV = 0;

            //we need to infer value change on textbox
            if (DiskCountStr.Text.Length > 0 && double.TryParse(DiskCountStr.Text, out diskCountV))
            {
                // Empty, unparsable or out-of-range text marks the count invalid and leaves the
                // slider where it was. For example, if the slider ran 2 to 24, "30" is invalid,
                // while "12" moves the slider to 12.
                if (diskCountV < DiskCountSlider.Minimum || diskCountV > DiskCountSlider.Maximum)
                {
                    ((ViewModel.AddAggregateViewModel)this.DataContext).IsDriveCountValid = false;
                }
                else
                {
                    DiskCountSlider.Value = diskCountV;
                    ((ViewModel.AddAggregateViewModel)this.DataContext).IsDriveCountValid = true;
                }
            }
            else
            {
                ((ViewModel.AddAggregateViewModel)this.DataContext).IsDriveCountValid = false;
            }
        }
    }
}
