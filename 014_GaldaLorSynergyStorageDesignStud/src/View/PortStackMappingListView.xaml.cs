/*
 * Code-behind for a list user control without handlers; its constructor only calls
 * InitializeComponent to build the XAML layout.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for PortStackMappingListView.xaml
    /// </summary>
    public partial class PortStackMappingListView : UserControl
    {
        public PortStackMappingListView()
        {
            InitializeComponent();
        }
    }
}
