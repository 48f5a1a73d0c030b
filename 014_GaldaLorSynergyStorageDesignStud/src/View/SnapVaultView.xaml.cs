/*
 * Code-behind for the SnapVault view; the constructor just loads the XAML layout.
 */
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for SnapVaultView.xaml
    /// </summary>
    public partial class SnapVaultView : UserControl
    {
        public SnapVaultView()
        {
            InitializeComponent();
        }
    }
}
