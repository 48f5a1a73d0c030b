/*
 * Converts an OptionDictionary to a flat JSON object of string keys and values, and back again.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport.Json;

namespace GaldaLor.Synergy.Model.Things.Json.Converters {

  public class OptionDictionaryConverter : PopulatorBase<OptionDictionary, JsonObject> {
    
    public override JsonObject ConvertFieldForJson(OptionDictionary value, IJsonPopulationSettings settings) {
      var json = new JsonObject();

      foreach (var kvp in value) {
        json[kvp.Key] = kvp.Value;
      }

      return json;
    }

    public override OptionDictionary ConvertJsonForField(JsonObject json, IJsonPopulationSettings settings) {
      // Each JSON value is cast to string, and the constructor merges the pairs through the
      // indexer, so a repeated key keeps its last value.
      var pairs = json.Select(kvp => new KeyValuePair<string, string>(kvp.Key, (string) kvp.Value));
      return new OptionDictionary(pairs);
    }
  }
}
