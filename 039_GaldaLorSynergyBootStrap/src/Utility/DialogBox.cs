/*
 * Shows a UserControl in a modal, non-resizable window centred on the screen and sized from the
 * control's measured desired size. Show blocks until the window closes, which Close does when the
 * view's commands call it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace GaldaLor.Synergy.BootStrap.Utility
{
    public class DialogBox
    {
        Window dialogWindow;

        public DialogBox()
        {
            ToolWindowStyle = WindowStyle.SingleBorderWindow;
        }

        public WindowStyle ToolWindowStyle
        {
            get;
            set;
        }

        public void Show(UserControl view, string title)
        {
            try
            {
                // Measuring against a very large bound makes DesiredSize the control's natural
                // size, which then sizes the window.
                view.Measure(new Size(9999, 9999));
                Size viewSize = view.DesiredSize;

                dialogWindow = new Window();

                dialogWindow.Content = view;
                if (ToolWindowStyle == WindowStyle.SingleBorderWindow)
                {
                    // The extra 30 units make room for the title bar of a single-border window.
                    // Other styles use the measured size exactly.
                    dialogWindow.Height = viewSize.Height + 30;
                    dialogWindow.Width = viewSize.Width;
                }
                else
                {
                    dialogWindow.Height = viewSize.Height;
                    dialogWindow.Width = viewSize.Width;
                }

                dialogWindow.Icon = BootStrap.Properties.Resources.GaldaLorIcon.AsBitmapImage();
                dialogWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                dialogWindow.WindowStyle = ToolWindowStyle;
                dialogWindow.ResizeMode = ResizeMode.NoResize;
                dialogWindow.Title = title;
                dialogWindow.Closing += new CancelEventHandler(DialogWindow_Closing);
                dialogWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                // Errors while building or showing the window are shown in a message box instead
                // of being thrown to the caller.
                MessageBox.Show(ex.Message);
            }
        }

        private static void DialogWindow_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = false;
        }

        public void Close()
        {
            // Clearing the field makes a second Close call do nothing.
            if (dialogWindow != null)
            {
                dialogWindow.Close();
                dialogWindow = null;
            }
        }
    }
}
