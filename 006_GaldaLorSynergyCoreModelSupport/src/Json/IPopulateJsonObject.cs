/*
 * Lets an object write its own state into a JsonObject and read it back. AutoTabulate uses it in
 * preference to AutoJson whenever an object implements it.
 */
namespace GaldaLor.Synergy.Core.ModelSupport.Json
{
    /// <summary>
    /// Allows your domain objects to create JSON objects, and to read JSON objects to adopt their state.
    /// </summary>
    public interface IPopulateJsonObject
    {
        void SaveStateToJsonObject(JsonObject json, IJsonPopulationSettings settings);
        void LoadStateFromJsonObject(JsonObject json, IJsonPopulationSettings settings);
    }
}
