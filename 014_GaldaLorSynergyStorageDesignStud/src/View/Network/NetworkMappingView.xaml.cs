/*
 * NetworkMappingView: the code creates this view but the first commit holds neither its markup nor its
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
