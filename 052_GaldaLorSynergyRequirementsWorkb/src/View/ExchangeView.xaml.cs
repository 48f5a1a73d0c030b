/*
 * Code-behind for a WPF user control; its XAML markup supplies the layout.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.RequirementsWorkbench.ExchangeApplication.View
{
    public partial class ExchangeView : UserControl
    {
        public ExchangeView()
        {
            InitializeComponent();
        }
    }
}
