/*
 * WPF user control code-behind whose constructor only loads the layout declared in markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.RequirementsWorkbench.CIFSApplication.View
{
    /// <summary>
    /// Interaction logic for CIFSApplicationInfoView.xaml
    /// </summary>
    public partial class CIFSApplicationInfoView : UserControl
    {
        public CIFSApplicationInfoView()
        {
            // Must run before any named element from the XAML is used.
            InitializeComponent();
        }
    }
}
