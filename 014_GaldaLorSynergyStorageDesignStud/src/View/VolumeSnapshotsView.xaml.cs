/*
 * Code-behind for the volume snapshots user control; its constructor only loads the layout
 * declared in XAML.
 */
using System.Windows.Controls;
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for VolumeSnapshotsView.xaml
    /// </summary>
    public partial class VolumeSnapshotsView : UserControl
    {
        public VolumeSnapshotsView()
        {
            InitializeComponent();
        }
    }
}
