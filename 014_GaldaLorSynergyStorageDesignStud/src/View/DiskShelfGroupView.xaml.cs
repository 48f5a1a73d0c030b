/*
 * Backs the disk shelf group screen, whose constructor loads its markup and adds nothing else.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DiskShelfGroupView.xaml.
    /// </summary>
    public partial class DiskShelfGroupView : UserControl
    {
        public DiskShelfGroupView()
        {
            InitializeComponent();
        }
    }
}
