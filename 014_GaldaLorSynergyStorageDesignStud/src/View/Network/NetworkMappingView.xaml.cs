/*
 * NetworkMappingView: the code creates this view, whose original source lacks both its markup and its
 * code-behind; this is its plainest working form.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network
{
    public partial class NetworkMappingView : UserControl
    {
        public NetworkMappingView()
        {
            InitializeComponent();
        }
    }
}
