using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.GlobalNamespace
{
    /// <summary>
    /// Interaction logic for GlobalNamespaceNavigatorView.xaml
    /// </summary>
    public partial class GlobalNamespaceNavigatorView : UserControl
    {
        /// <summary>
        /// InitializeComponent must run first; it creates every element declared in the XAML.
        /// </summary>
        public GlobalNamespaceNavigatorView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The tree's selection is read-only, so it is handed to the view model; a vserver opens its namespace.
        /// </summary>
        private void Tree_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((ViewModel.GlobalNamespace.GlobalNamespaceNavigatorViewModel)DataContext).SelectedItem = ((Telerik.Windows.Controls.RadTreeView)sender).SelectedItem;
        }
    }
}
