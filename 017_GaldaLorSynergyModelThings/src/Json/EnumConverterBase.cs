/*
 * Writes enum values as lowercase names and parses them back case-insensitively, so Red is written
 * as "red" and reads back as Red.
 */
using System;
using GaldaLor.Synergy.Core.ModelSupport.Json;

namespace GaldaLor.Synergy.Model.Things.Json {

  public abstract class EnumConverterBase<TEnum> : PopulatorBase<TEnum, string> {

    public override string ConvertFieldForJson(TEnum value, IJsonPopulationSettings settings) {
      return value.ToString().ToLowerInvariant();
    }

    public override TEnum ConvertJsonForField(string value, IJsonPopulationSettings settings) {
      return (TEnum) Enum.Parse(typeof(TEnum), value, true);
    }

  }
}
