using System.Windows.Controls;

namespace GaldaLor.Synergy.MyPortfolio.Interface.View
{
    /// <summary>
    /// The loaded plug-ins with their versions, help and support links (About > Tools Details).
    /// </summary>
    public partial class PluginDetailsView : UserControl
    {
        public PluginDetailsView()
        {
            InitializeComponent();
        }
    }
}
