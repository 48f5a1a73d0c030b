/*
 * SiteMemberDetailsView: the code creates this view but the first commit holds neither its markup nor its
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
