/*
 * StorageContainersWelcomeView: the code creates this view, whose original source lacks both its markup and its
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
