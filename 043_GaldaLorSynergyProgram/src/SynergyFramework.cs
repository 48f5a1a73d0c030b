/*
 * Implements ISynergyFramework for other components. Metric calls are forwarded to
 * SynergyMetricsLog, while file import and the scenario backup check go to the
 * ProjectsListViewModel bound to the main window's project list. Both of those need
 * Application.Current.MainWindow to be the MainWindowView built by MainWindowFactory, so they can
 * only run after the main window has been shown.
 */
using System.Windows;
using GaldaLor.Synergy.BootStrap;
using GaldaLor.Synergy.Metrics;
using GaldaLor.Synergy.MyPortfolio.Interface.ViewModel;

namespace GaldaLor.Synergy.Program
{
    public class SynergyFramework : ISynergyFramework
    {
        public void LogMetrics(string id, int code, int subCode, string data)
        {
           SynergyMetricsLog.Instance.Log(id, code, subCode, data);
        }

        public void ImportFile(string fileName)
        {
            var projectListVm =
                ((MainWindowView)Application.Current.MainWindow).MyPortfolioView.ProjectSearchAddAndListView.
                    ProjectsListView.DataContext as ProjectsListViewModel;

            projectListVm.ImportFile(fileName, true);
        }

        public void CheckForScenarioBackup()
        {
            var projectListVm =
                ((MainWindowView) Application.Current.MainWindow).MyPortfolioView.ProjectSearchAddAndListView.
                    ProjectsListView.DataContext as ProjectsListViewModel;

            projectListVm.CheckForScenarioBackup();
        }
    }
}
