/*
 * Backs the data protection welcome screen and loads only its markup content.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows.Controls;

    public partial class DataProtectionWelcomeView : UserControl
    {
        public DataProtectionWelcomeView()
        {
            InitializeComponent();
        }
    }
}
