/*
 * Code-behind for a WPF user control; the constructor only builds the content declared in its
 * XAML, with no other logic or state here.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Data;
using Telerik.Windows.Controls.GridView;
using GaldaLor.Synergy.Core.Interfaces;

namespace GaldaLor.Synergy.MyPortfolio.Interface.View    
{
    /// <summary>
    /// Interaction logic for AboutSynergyView.xaml
    /// </summary>
    public partial class AboutSynergyView : UserControl
    {
        public AboutSynergyView()
        {
            InitializeComponent();
        }
    }
}
