/*
 * Code-behind for the volume options user control; its constructor just loads the layout defined
 * in XAML.
 */
using System.Windows.Controls;
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for VolumeOptionsView.xaml
    /// </summary>
    public partial class VolumeOptionsView : UserControl
    {
        public VolumeOptionsView()
        {
            InitializeComponent();
        }
    }
}
