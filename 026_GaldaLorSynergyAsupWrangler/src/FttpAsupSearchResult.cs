using System.Collections.Generic;
using GaldaLor.Synergy.Core.ModelSupport.Json;

namespace GaldaLor.Synergy.Asup.Wrangler
{
    /// <summary>
    /// The answer of the repository's find request: { "results": [ { ASUP fields, "ha_group":
    /// { partner fields } }, ... ] }. Each load replaces the previous results; only weekly ASUPs
    /// are kept (AsupNodeDetail adds itself when weekly).
    /// </summary>
    public class FttpAsupSearchResult
    {
        public FttpAsupSearchResult()
        {
            SearchResults = new List<AsupNodeDetail>();
        }

        public List<AsupNodeDetail> SearchResults { get; private set; }

        public void LoadStateFromJsonObject(JsonObject json, IJsonPopulationSettings settings)
        {
            SearchResults.Clear();
            object results;
            if (json == null || !json.TryGetValue("results", out results) || !(results is JsonArray))
                return;

            foreach (var result in (JsonArray)results)
            {
                var asup = result as JsonObject;
                if (asup != null)
                    new AsupNodeDetail(SearchResults).LoadStateFromJsonObject(asup, settings);
            }
        }
    }
}
