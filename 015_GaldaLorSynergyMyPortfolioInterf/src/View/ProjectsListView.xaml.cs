using System.Windows.Controls;

namespace GaldaLor.Synergy.MyPortfolio.Interface.View
{
    /// <summary>
    /// The projects of the portfolio, each with its scenarios (a double click opens one) and attachments.
    /// </summary>
    public partial class ProjectsListView : UserControl
    {
        public ProjectsListView()
        {
            InitializeComponent();
        }
    }
}
