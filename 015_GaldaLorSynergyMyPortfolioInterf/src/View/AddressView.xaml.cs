/*
 * Code-behind for a WPF user control; the constructor only builds the content declared in its
 * XAML, and no other logic, handlers or state live here.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Data;
using Telerik.Windows.Controls.GridView;
using GaldaLor.Synergy.Core.Interfaces;
using Telerik.Windows.Controls;

namespace GaldaLor.Synergy.MyPortfolio.Interface.View
{
    /// <summary>
    /// Interaction logic for AddressView.xaml
    /// </summary>
    public partial class AddressView : System.Windows.Controls.UserControl
    {
        public AddressView()
        {
            InitializeComponent();
        }
    }
}
