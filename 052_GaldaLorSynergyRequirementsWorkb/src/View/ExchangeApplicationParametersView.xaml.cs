/*
 * Code-behind for a WPF user control; InitializeComponent loads its XAML-defined layout on
 * construction.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.RequirementsWorkbench.ExchangeApplication.View
{
    public partial class ExchangeApplicationParametersView : UserControl
    {
        public ExchangeApplicationParametersView()
        {
            InitializeComponent();
        }
    }
}
