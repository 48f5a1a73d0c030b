/*
 * Declares one parameterless Save hook for code that writes changes to the scenario model.
 */
namespace GaldaLor.Synergy.Plugin.Interfaces
{
    public interface ISaveChangesToTheScenarioModel
    {
        void Save();
    }
}
