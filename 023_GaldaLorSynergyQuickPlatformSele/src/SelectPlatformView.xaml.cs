/*
 * Code-behind for a WPF user control; constructing it builds the elements declared in its XAML,
 * and nothing more.
 */
using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.QuickPlatformSelector.View
{
    /// <summary>
    /// Interaction logic for SelectPlatformView.xaml
    /// </summary>
    public partial class SelectPlatformView : UserControl
    {
        public SelectPlatformView()
        {
            InitializeComponent();
        }
    }

       
}
