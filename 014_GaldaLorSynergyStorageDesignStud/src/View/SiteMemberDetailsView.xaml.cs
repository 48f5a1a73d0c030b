/*
 * SiteMemberDetailsView: the code creates this view, whose original source lacks both its markup and its
 * code-behind; this is its plainest working form (a layout bound to the view model).
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    public partial class SiteMemberDetailsView : UserControl
    {
        public SiteMemberDetailsView()
        {
            InitializeComponent();
        }
    }
}
