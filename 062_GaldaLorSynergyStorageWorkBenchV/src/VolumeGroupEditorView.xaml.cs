/*
 * Filters two text boxes to numeric characters and keeps a drive-count box in step with
 * DiskCountSlider. The PreviewTextInput handlers block typed text containing any non-numeric
 * character. The KeyUp handler parses what remains and moves the slider only for values within its
 * Minimum and Maximum. It signals validity by turning the text red or black rather than reporting
 * to a view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace GaldaLor.Synergy.StorageWorkBench.View
{
    public partial class VolumeGroupEditorView : UserControl
    {
        public VolumeGroupEditorView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any non-numeric character in the typed chunk cancels the whole chunk.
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
                // Empty, unparsable or out-of-range text turns red and leaves the slider
                // unchanged. For example, with bounds 2 to 24, "30" stays red, while "12" moves
                // the slider to 12 and turns black.
                if (diskCountV < DiskCountSlider.Minimum || diskCountV > DiskCountSlider.Maximum)
                {
                    DiskCountStr.Foreground = Brushes.Red;
                }
                else
                {
                    DiskCountSlider.Value = diskCountV;
                    DiskCountStr.Foreground = Brushes.Black;
                }
            }
            else
            {
                DiskCountStr.Foreground = Brushes.Red;
            }
        }
    }
}
