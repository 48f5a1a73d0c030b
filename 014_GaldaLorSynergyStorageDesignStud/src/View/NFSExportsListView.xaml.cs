/*
 * Supports the NFS export list screen; the class defines no handlers or state of its own, so what
 * it shows comes from the markup its constructor loads.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows;
    using System.Windows.Controls;

    using Common.ViewModel;

    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;
    using Telerik.Windows.Data;

    /// <summary>
    /// Interaction logic for NFSExportsListView.xaml.
    /// </summary>
    public partial class NFSExportsListView : UserControl
    {
        public NFSExportsListView()
        {
            InitializeComponent();
        }
    }
}
