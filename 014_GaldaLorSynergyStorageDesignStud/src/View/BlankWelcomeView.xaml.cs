/*
 * BlankWelcomeView: the code creates this view, whose original source lacks both its markup and its
 * code-behind; this is its plainest working form (an empty layout bound to the view model).
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    public partial class BlankWelcomeView : UserControl
    {
        public BlankWelcomeView()
        {
            InitializeComponent();
        }
    }
}
