/*
 * Shows a message as HTML in a window whose title is the caption, and closes the window when its
 * button is clicked.
 */
using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.Common.View
{
    /// <summary>
    /// Interaction logic for HtmlMessageBoxView.xaml
    /// </summary>
    public partial class HtmlMessageBoxView : Window
    {
        public HtmlMessageBoxView(string message, string title)
        {
            InitializeComponent();
            // This runs after InitializeComponent because the browser control wbMessage only
            // exists once the markup is loaded.
            this.SetMessageAndTitle(message, title);
        }

        private void SetMessageAndTitle(string message, string title)
        {
            this.Title = title;
            this.wbMessage.NavigateToString(message);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
