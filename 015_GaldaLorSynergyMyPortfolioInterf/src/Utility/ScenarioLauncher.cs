/*
 * MEF-exported ILaunchScenarios that opens a scenario window through the imported
 * IManageScenarioWindows and passes along the shared projects list view model.
 */
using System.ComponentModel.Composition;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.MyPortfolio.Interface.ViewModel;
using GaldaLor.Synergy.Plugin.Interfaces;

namespace GaldaLor.Synergy.MyPortfolio.Interface.Utility {
[Export(typeof(ILaunchScenarios))]
public class ScenarioLauncher : ILaunchScenarios {
  readonly IManageScenarioWindows scenarioWindowOpener;
  readonly ProjectsListViewModel projectsListViewModel;

  [ImportingConstructor]
  public ScenarioLauncher(
    IManageScenarioWindows scenarioWindowOpener,
    ProjectsListViewModel projectsListViewModel) {
    this.scenarioWindowOpener = scenarioWindowOpener;
    this.projectsListViewModel = projectsListViewModel;
  }

  void ILaunchScenarios.OpenNewWindow(IPlugin plugin, ScenarioMetadata scenario) {
    // A null plugin is passed on as a null plugin Id.
    scenarioWindowOpener.Show(scenario, plugin == null ? null : plugin.Id, projectsListViewModel);
  }
}
}
