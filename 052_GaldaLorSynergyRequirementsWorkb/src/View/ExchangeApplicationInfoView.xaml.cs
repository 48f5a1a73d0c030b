/*
 * Code-behind for a WPF user control whose layout comes from its XAML.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.RequirementsWorkbench.ExchangeApplication.View
{
    public partial class ExchangeApplicationInfoView : UserControl
    {
        public ExchangeApplicationInfoView()
        {
            InitializeComponent();
        }
    }
}
