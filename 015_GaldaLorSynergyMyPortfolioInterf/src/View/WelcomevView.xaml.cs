/*
 * Code-behind for the welcome user control; the constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.MyPortfolio.Interface.View
{
    /// <summary>
    /// Interaction logic for WelcomevView.xaml
    /// </summary>
    public partial class WelcomevView : UserControl
    {
        public WelcomevView()
        {
            InitializeComponent();
        }
    }
}
