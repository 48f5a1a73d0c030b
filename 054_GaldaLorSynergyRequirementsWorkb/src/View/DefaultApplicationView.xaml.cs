/*
 * Code-behind for a WPF user control whose constructor loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.RequirementsWorkbench.Plugin.View
{
    /// <summary>
    /// Interaction logic for DefaultApplicationView.xaml
    /// </summary>
    public partial class DefaultApplicationView : UserControl
    {
        public DefaultApplicationView()
        {
            // Builds the control's elements from the XAML markup.
            InitializeComponent();
        }
    }
}
