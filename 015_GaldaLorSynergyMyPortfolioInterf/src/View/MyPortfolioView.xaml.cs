using System.Windows.Controls;

namespace GaldaLor.Synergy.MyPortfolio.Interface.View
{
    /// <summary>
    /// The main window's content: the ribbon, the project list, and the welcome screen or the project form; MainWindowFactory gives each part its view model.
    /// </summary>
    public partial class MyPortfolioView : UserControl
    {
        public MyPortfolioView()
        {
            InitializeComponent();
        }
    }
}
