/*
 * Code-behind for the SnapMirror view; the constructor just loads the XAML layout.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for SnapMirrorView.xaml
    /// </summary>
    public partial class SnapMirrorView : UserControl
    {
        public SnapMirrorView()
        {
            InitializeComponent();
        }
    }
}
