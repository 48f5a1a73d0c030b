/*
 * Code-behind for a WPF user control that adds no logic beyond loading its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;


namespace GaldaLor.Synergy.RequirementsWorkbench.CIFSApplication.View
{
    /// <summary>
    /// Interaction logic for CIFSApplicationParametersView.xaml
    /// </summary>
    public partial class CIFSApplicationParametersView : UserControl
    {
        public CIFSApplicationParametersView()
        {
            // Without this call the control shows none of its markup content.
            InitializeComponent();
        }
    }
}
