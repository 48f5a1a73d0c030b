/*
 * Code-behind for the volume SnapLock user control; its constructor only loads the layout declared
 * in XAML.
 */
using System.Windows.Controls;
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for VolumeSnapLockView.xaml
    /// </summary>
    public partial class VolumeSnapLockView : UserControl
    {
        public VolumeSnapLockView()
        {
            InitializeComponent();
        }
    }
}
