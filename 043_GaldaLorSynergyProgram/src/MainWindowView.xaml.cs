/*
 * Decides whether the main ribbon window may close. Closing is cancelled while unsaved projects
 * exist. If scenario windows are open, closing is also cancelled, the scenario window factory is
 * flagged with CloseMainWindow, and its windows are told to close. When the factory has no windows
 * left and the flag is set, the whole application is shut down.
 */
using System.ComponentModel;
using System.Linq;
using GaldaLor.Synergy.MyPortfolio.Interface.Utility;
using GaldaLor.Synergy.MyPortfolio.Interface.ViewModel;
using Telerik.Windows.Controls;
using System.Windows;

namespace GaldaLor.Synergy.Program
{
    public partial class MainWindowView : RadRibbonWindow
    {
        public MainWindowView()
        {
            InitializeComponent();
        }

        private void RadRibbonWindow_Closing(object sender, CancelEventArgs e)
        {
            var viewModel = MyPortfolioView.myPortfolioRibbonBarView.DataContext as MyPortfolioRibbonBarViewModel;
            // Only the first project is asked, and DoesExistUnsavedProjects(true) decides for the
            // whole list. On a true result the method returns early without touching scenario
            // windows.
            var firstProject = viewModel.ProjectListViewModel.Projects.FirstOrDefault();
            if (firstProject != null)
            {
                if (firstProject.DoesExistUnsavedProjects(true))
                {
                    e.Cancel = true;
                    return;
                }
            }

            var scenarioWindowFactory = viewModel.ProjectListViewModel.ScenarioWindowOpener as ScenarioWindowFactory;
            if(scenarioWindowFactory!=null && scenarioWindowFactory.HasOpenScenarioWindows())
            {
                scenarioWindowFactory.CloseMainWindow = true;
                e.Cancel = true;

                if (scenarioWindowFactory.WindowsList.Count > 0)
                {
                    scenarioWindowFactory.CloseAll();
                }
            }
            // This checks scenarioWindowFactory for null, like the test above
            // it.
            if(scenarioWindowFactory != null && scenarioWindowFactory.WindowsList.Count == 0 && scenarioWindowFactory.CloseMainWindow) {  
                // Shutdown is called explicitly because this close event may have been cancelled
                // above.
                Application.Current.Shutdown();
            }
        }
    }
}
