/*
 * Code-behind for a WPF user control; its constructor only builds the visual tree declared in the
 * companion XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.RequirementsWorkbench.VirtualDesktopApplication.View
{
    /// <summary>
    /// Interaction logic for VirtualDesktopApplicationInfoView.xaml
    /// </summary>
    public partial class VirtualDesktopApplicationInfoView : UserControl
    {
        public VirtualDesktopApplicationInfoView()
        {
            // Loads the matching XAML markup, so the control stays empty without this call.
            this.InitializeComponent();
        }
    }
}
