/*
 * Contract for opening a new window for a given plugin and scenario metadata.
 */
namespace GaldaLor.Synergy.MyPortfolio.Interface.Utility
{
    public interface ILaunchScenarios
    {
        void OpenNewWindow(GaldaLor.Synergy.Plugin.Interfaces.IPlugin plugin, GaldaLor.Synergy.MyPortfolio.Model.ScenarioMetadata scenario);
    }
}
