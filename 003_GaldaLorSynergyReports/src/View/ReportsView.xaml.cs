using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.Reports.View
{
    /// <summary>
    /// Interaction logic for ReportsView.xaml
    /// </summary>
    public partial class ReportsView : UserControl
    {
        /// <summary>
        /// Loads the layout defined in the paired XAML; this screen has no code-behind logic.
        /// </summary>
        public ReportsView()
        {
            InitializeComponent();
        }
    }
}
