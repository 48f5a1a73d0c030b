/*
 * SiteListView: the code creates this view, whose original source lacks both its markup and its
 * code-behind; this is its plainest working form: the site tree hands its selection to the view model.
 */
using System.Windows.Controls;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Location;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    public partial class SiteListView : UserControl
    {
        public SiteListView()
        {
            InitializeComponent();
        }

        // The tree's selection is read-only, so it is handed over here; the view model opens the editor.
        private void SitesTree_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((SiteListViewModel)DataContext).SelectedItem = ((Telerik.Windows.Controls.RadTreeView)sender).SelectedItem;
        }
    }
}
