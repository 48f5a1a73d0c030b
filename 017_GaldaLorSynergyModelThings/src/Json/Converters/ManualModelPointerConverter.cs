/*
 * Writes a scenario-owned model element to JSON as a small reference instead of its full content,
 * and refuses to read one back.
 */
using System;
using GaldaLor.Synergy.Core.ModelSupport.Json;
using GaldaLor.Synergy.Model.Things.Properties;

namespace GaldaLor.Synergy.Model.Things.Json.Converters {

  [ForManualConversionOnly("pointers to other parts of the model")]
  public class ManualModelPointerConverter : PopulatorBase<BelongsToScenario, JsonObject> {

    public override JsonObject ConvertFieldForJson(BelongsToScenario member, IJsonPopulationSettings settings) {
      if (member == null) {
        return null;
      }

      // The object holds the name, default name and identifier plus a resource note; a null member
      // yields null rather than an empty object.
      return new {
        __Name = member.GetName(),
        __Default = member.DefaultName,
        __Id = member.Identifier,
        Note = Resources.ForReferenceOnly

      }.ToJsonObject();
    }

    public override BelongsToScenario ConvertJsonForField(JsonObject json, IJsonPopulationSettings settings) {
      // Reading is unsupported, so any attempt throws and such fields can only be exported.
      throw new InvalidOperationException("read only");
    }
  }
}
