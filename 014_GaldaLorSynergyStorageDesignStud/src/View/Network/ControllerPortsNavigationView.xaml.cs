using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network
{
    /// <summary>
    /// Interaction logic for ControllerPortsNavigationView.xaml
    /// </summary>
    public partial class ControllerPortsNavigationView : UserControl
    {
        /// <summary>
        /// InitializeComponent creates the XAML elements; nothing declared in markup exists before
        /// it runs.
        /// </summary>
        public ControllerPortsNavigationView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The tree's selection opens the editor of the selected port, as the view model's
        /// SelectedItem does.
        /// </summary>
        private void Ports_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            ((ControllerPortsNavigationViewModel)DataContext).SelectedItem = e.NewValue;
        }
    }
}
