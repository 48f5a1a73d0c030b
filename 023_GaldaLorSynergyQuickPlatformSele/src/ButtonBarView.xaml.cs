/*
 * Code-behind for a WPF user control; it adds no behaviour beyond building the layout declared in
 * its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.QuickPlatformSelector.View
{
    /// <summary>
    /// Interaction logic for ButtonBarView.xaml
    /// </summary>
    public partial class ButtonBarView : UserControl
    {
        public ButtonBarView()
        {
            InitializeComponent();
        }
    }
}
