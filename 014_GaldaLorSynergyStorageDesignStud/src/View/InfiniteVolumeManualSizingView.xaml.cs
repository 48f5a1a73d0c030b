/*
 * Code-behind for a WPF user control whose constructor only loads the content and bindings
 * declared in its XAML.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for InfiniteVolumeManualSizingView.xaml
    /// </summary>
    public partial class InfiniteVolumeManualSizingView : UserControl
    {
        public InfiniteVolumeManualSizingView()
        {
            this.InitializeComponent();
        }
    }
}
