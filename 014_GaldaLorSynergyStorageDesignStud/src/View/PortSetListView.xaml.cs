/*
 * Backs the port set list screen; the class defines no handlers or state, and its constructor only
 * loads the XAML-defined layout.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows;
    using System.Windows.Controls;

    using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel;

    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;

    /// <summary>
    /// Interaction logic for PortSetListView.xaml.
    /// </summary>
    public partial class PortSetListView : UserControl
    {
        public PortSetListView()
        {
            InitializeComponent();
        }
    }
}
