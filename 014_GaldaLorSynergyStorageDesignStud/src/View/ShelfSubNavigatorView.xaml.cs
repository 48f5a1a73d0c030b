/*
 * Supports the shelf sub-navigator control; its constructor only loads the layout defined in XAML.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ShelfSubNavigatorView.xaml.
    /// </summary>
    public partial class ShelfSubNavigatorView : UserControl
    {
        public ShelfSubNavigatorView()
        {
            InitializeComponent();
        }
    }
}
