/*
 * Code-behind for a WPF user control; the constructor loads the XAML markup, and no other code
 * runs here.
 */
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.QuickPlatformSelector.ViewModel;

namespace GaldaLor.Synergy.QuickPlatformSelector.View
{
    /// <summary>
    /// Interaction logic for SelectDiskView.xaml
    /// </summary>
    public partial class SelectDiskView : UserControl
    {
        public SelectDiskView()
        {
            InitializeComponent();
        }
    }
}
