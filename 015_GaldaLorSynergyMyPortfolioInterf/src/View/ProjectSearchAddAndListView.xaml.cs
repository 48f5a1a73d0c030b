using System.Windows.Controls;

namespace GaldaLor.Synergy.MyPortfolio.Interface.View
{
    /// <summary>
    /// The project list with its add, import and expand buttons and the portfolio's project count and size.
    /// </summary>
    public partial class ProjectSearchAddAndListView : UserControl
    {
        public ProjectSearchAddAndListView()
        {
            InitializeComponent();
        }
    }
}
