/*
 * IGroupsMappingAndDisplayView: the code creates this view, whose original source lacks both its markup and its
 * code-behind; this is its plainest working form: the controller tree hands its selection to the view model.
 */
using System.Windows.Controls;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.AccessControls
{
    public partial class IGroupsMappingAndDisplayView : UserControl
    {
        public IGroupsMappingAndDisplayView()
        {
            InitializeComponent();
        }

        // The tree's selection is read-only, so it is handed over here; an iGroup opens its details.
        private void ControllersTree_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((IGroupsMappingAndDisplayViewModel)DataContext).SelectedItem = ((Telerik.Windows.Controls.RadTreeView)sender).SelectedItem;
        }
    }
}
