/*
 * Code-behind for a WPF user control with no logic of its own beyond loading its XAML-defined
 * content.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for DiskShelvesWelcomeView.xaml
    /// </summary>
    public partial class DiskShelvesWelcomeView : UserControl
    {
        public DiskShelvesWelcomeView()
        {
            this.InitializeComponent();
        }
    }
}
