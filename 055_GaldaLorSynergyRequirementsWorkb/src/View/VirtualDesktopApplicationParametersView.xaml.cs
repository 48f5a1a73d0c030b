/*
 * Code-behind for the parameters user control, which adds no logic beyond building the controls
 * declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.RequirementsWorkbench.VirtualDesktopApplication.View
{
    /// <summary>
    /// Interaction logic for VirtualDesktopApplicationParametersView.xaml
    /// </summary>
    public partial class VirtualDesktopApplicationParametersView : UserControl
    {
        public VirtualDesktopApplicationParametersView()
        {
            // Creates the named elements and bindings defined in the XAML before the control is
            // shown.
            this.InitializeComponent();
        }
    }
}
