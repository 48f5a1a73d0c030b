/*
 * Passes the namespace tree's selection to the view model in DataContext: a chosen volume becomes
 * SelectedVolume, and a chosen path node becomes SelectedPath and also fills the add-junction path
 * text box.
 */
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.GlobalNamespace;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.GlobalNamespace
{
	/// <summary>
	/// Interaction logic for GlobalNamespaceDetailsView.xaml
	/// </summary>
	public partial class GlobalNamespaceDetailsView : UserControl
	{
		public GlobalNamespaceDetailsView()
		{
          this.InitializeComponent();
		}

      private void UserControl_Loaded(object sender, RoutedEventArgs e)
      {

      }

      private void ExtendedTreeView_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {
         var senderTreeView = sender as Telerik.Windows.Controls.RadTreeView;
         // Only a RadTreeView sender is handled; any other sender leaves everything unchanged.
         if ( senderTreeView != null )
         {
            // Volumes are tested first; a selected item that is neither a volume nor a
            // PathTreeNode changes nothing.
            if ( senderTreeView.SelectedItem is Model.Things.Volume )
            {
               (DataContext as GlobalNamespaceDetailsViewModel).SelectedVolume = senderTreeView.SelectedItem as Model.Things.Volume;

            }
            else if ( senderTreeView.SelectedItem is PathTreeNode )
            {
               txtAddJunctionPath.Text = senderTreeView.SelectedItem.ToString();

               (DataContext as GlobalNamespaceDetailsViewModel).SelectedPath = senderTreeView.SelectedItem as PathTreeNode;
            }
         }
      }
	}
}
