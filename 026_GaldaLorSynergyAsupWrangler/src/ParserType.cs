/*
 * Chooses between two parser targets, the portable model and the scenario model.
 */
namespace GaldaLor.Synergy.Asup.Wrangler
{
    public enum ParserType
    {
        ParseToPortableModel,
        ParseToScenarioModel,
    }
}
