/*
 * Code-behind for the support information user control; the constructor only loads the layout
 * defined in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.MyPortfolio.Interface.View
{
    /// <summary>
    /// Interaction logic for SupportInformationView.xaml
    /// </summary>
    public partial class SupportInformationView : UserControl
    {
        public SupportInformationView()
        {
            InitializeComponent();
        }
    }
}
