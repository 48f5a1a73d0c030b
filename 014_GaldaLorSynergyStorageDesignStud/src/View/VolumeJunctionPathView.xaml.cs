namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows.Controls;
    using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers;
    using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
    using NetModel = GaldaLor.Synergy.Model.Things;

    /// <summary>
    /// This is the view for the storage container volume junction path
    /// </summary>
    public partial class VolumeJunctionPathView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the VolumeJunctionPathView class.
        /// </summary>
        public VolumeJunctionPathView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Throws an event when the tree selection is changed
        /// </summary>
        /// <param name="sender">The treeview control as sender</param>
        /// <param name="e">The event opptions</param>
        private void ExtendedTreeView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ExtendedTreeView treeView = (ExtendedTreeView)sender;

            // With nothing selected, the path text is left as it was.
            if (treeView.SelectedItems.Count > 0)
            {
                // Only the first selected item fills the path text, even when several are
                // selected.
                object selectedItem = treeView.SelectedItems[0];

                if (selectedItem is VolumeJunctionTreeNode)
                {
                    // A junction node supplies its path text through ToString.
                    txtAddJunctionPath.Text = selectedItem.ToString();
                }
                else if (selectedItem is NetModel.Volume)
                {
                    // A volume node contributes its Name as the path text.
                    txtAddJunctionPath.Text = ((NetModel.Volume)selectedItem).Name;
                }
                else
                {
                    // Any other node type clears the path text.
                    txtAddJunctionPath.Text = string.Empty;
                }
            }
        }
    }
}
