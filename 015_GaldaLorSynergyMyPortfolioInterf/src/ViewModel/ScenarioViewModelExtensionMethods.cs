/*
 * Copies the name, summary and flag of one scenario view model onto another, leaving its other
 * members unchanged.
 */
namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    public static class ScenarioViewModelExtensionMethods
    {
        public static void Update(this ScenarioViewModel oldScenario, ScenarioViewModel newScenario)
        {
            oldScenario.Name = newScenario.Name;
            oldScenario.Summary = newScenario.Summary;
            oldScenario.IsFlaged = newScenario.IsFlaged;
        }
    }
}
