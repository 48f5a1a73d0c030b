/*
 * Backs the data protection navigation screen; its constructor loads the markup and holds no other
 * logic.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for DataProtectionNavigationView.xaml.
    /// </summary>
    public partial class DataProtectionNavigationView : UserControl
    {
        public DataProtectionNavigationView()
        {
            InitializeComponent();
        }
    }
}
