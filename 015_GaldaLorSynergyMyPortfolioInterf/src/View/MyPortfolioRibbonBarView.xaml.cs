using System.Windows.Controls;

namespace GaldaLor.Synergy.MyPortfolio.Interface.View
{
    /// <summary>
    /// The main window's ribbon: project, scenario and attachment commands, the Synergy dialogs, and a tab of plug-in buttons per tool group.
    /// </summary>
    public partial class MyPortfolioRibbonBarView : UserControl
    {
        public MyPortfolioRibbonBarView()
        {
            InitializeComponent();
        }
    }
}
