/*
 * Code-behind for a WPF user control whose constructor only loads the layout defined in its
 * markup.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AccessControlNavigationView.xaml
    /// </summary>
    public partial class AccessControlNavigationView : UserControl
    {
        public AccessControlNavigationView()
        {
            this.InitializeComponent();
        }
    }
}
