/*
 * Code-behind for a WPF user control; the constructor only loads the layout and bindings declared
 * in its XAML.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for DiskShelvesNavigatorView.xaml
    /// </summary>
    public partial class DiskShelvesNavigatorView : UserControl
    {
        public DiskShelvesNavigatorView()
        {
            this.InitializeComponent();
        }
    }
}
