/*
 * Supports the shelf mapping screen; its constructor loads the markup and adds no other logic.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ShelfMappingView.xaml.
    /// </summary>
    public partial class ShelfMappingView : UserControl
    {
        public ShelfMappingView()
        {
            InitializeComponent();
        }
    }
}
