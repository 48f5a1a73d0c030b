/*
 * Code-behind for a WPF user control whose constructor only builds its XAML content; it holds no
 * other logic or state.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Data;
using Telerik.Windows.Controls.GridView;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.MyPortfolio.Interface.View
{
    public partial class AddCustomerView : System.Windows.Controls.UserControl
    {
        public AddCustomerView()
        {
            InitializeComponent();
        }
    }
}
