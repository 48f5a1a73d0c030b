/*
 * Supports the editor for a storage system's shelf groups; the constructor only loads the
 * XAML-defined layout.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for StorageSystemShelfGroupsEditorView.xaml.
    /// </summary>
    public partial class StorageSystemShelfGroupsEditorView : UserControl
    {
        public StorageSystemShelfGroupsEditorView()
        {
            InitializeComponent();
        }
    }
}
