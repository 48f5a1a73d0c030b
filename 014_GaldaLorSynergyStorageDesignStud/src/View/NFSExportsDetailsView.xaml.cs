/*
 * Backs the NFS export details screen; the constructor loads the markup and holds no logic.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for NFSExportsDetailsView.xaml.
    /// </summary>
    public partial class NFSExportsDetailsView : UserControl
    {
        public NFSExportsDetailsView()
        {
            InitializeComponent();
        }
    }
}
