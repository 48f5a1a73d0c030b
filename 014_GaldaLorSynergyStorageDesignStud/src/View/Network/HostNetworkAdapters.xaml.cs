using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network;
using Telerik.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network
{
    /// <summary>
    /// Interaction logic for HostNetworkAdapters.xaml
    /// </summary>
    public partial class HostNetworkAdapters : UserControl
    {
        /// <summary>
        /// InitializeComponent builds the control from XAML; named elements are unavailable before
        /// it runs.
        /// </summary>
        public HostNetworkAdapters()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The tree's selection goes to the view model, which opens the selected item's editor.
        /// </summary>
        private void Adapters_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            ((HostNetworkAdaptersViewModel)DataContext).SelectedItem = e.NewValue;
        }
    }
}
