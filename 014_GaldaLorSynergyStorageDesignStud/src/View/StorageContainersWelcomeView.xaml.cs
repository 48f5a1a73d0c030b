/*
 * StorageContainersWelcomeView: the code creates this view but the first commit holds neither its markup nor its
 * code-behind; this is its plainest working form (the studio's system and cluster counts, from the main view model).
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    public partial class StorageContainersWelcomeView : UserControl
    {
        public StorageContainersWelcomeView()
        {
            InitializeComponent();
        }
    }
}
