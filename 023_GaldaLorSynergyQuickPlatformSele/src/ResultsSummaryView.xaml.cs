/*
 * Code-behind for a WPF user control with no logic of its own; its constructor only loads the XAML
 * layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.QuickPlatformSelector.View
{
    /// <summary>
    /// Interaction logic for ResultsSummaryView.xaml
    /// </summary>
    public partial class ResultsSummaryView : UserControl
    {
        public ResultsSummaryView()
        {
            InitializeComponent();
        }
    }
}
