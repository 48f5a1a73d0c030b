/*
 * Code-behind for the top-level virtual desktop user control, whose constructor only loads the
 * layout declared in its XAML.
 */
using System.Windows.Controls;
using GaldaLor.Synergy.RequirementsWorkbench.VirtualDesktopApplication.ViewModel;

namespace GaldaLor.Synergy.RequirementsWorkbench.VirtualDesktopApplication.View
{
    /// <summary>
    /// Interaction logic for VirtualDesktopView.xaml
    /// </summary>
    public partial class VirtualDesktopView : UserControl
    {
        public VirtualDesktopView()
        {
            // Must run in the constructor so the XAML-defined layout exists before the control is
            // displayed.
            this.InitializeComponent();
        }
    }
}
