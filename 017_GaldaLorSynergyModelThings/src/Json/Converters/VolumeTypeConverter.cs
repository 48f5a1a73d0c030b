/*
 * Converts Volume.VolumeType to and from the strings "FlexVol", "TradVol" and "InfiniVol", which
 * match the member names. Output with an unlisted type throws NotImplementedException. Input with
 * any other string, including null or a string in a different case, throws
 * ArgumentOutOfRangeException.
 */
using System;
using System.Collections.Generic;
using GaldaLor.Synergy.Core.ModelSupport.Json;

namespace GaldaLor.Synergy.Model.Things.Json.Converters
{
    public class VolumeTypeConverter : PopulatorBase<Volume.VolumeType, string>
    {
        public override string ConvertFieldForJson(Volume.VolumeType value, IJsonPopulationSettings settings)
        {
            switch(value)
            {
                case Volume.VolumeType.FlexVol:
                    return "FlexVol";
                case Volume.VolumeType.TradVol:
                    return "TradVol";
                case Volume.VolumeType.InfiniVol:
                    return "InfiniVol";
                default:
                    throw new NotImplementedException(value.ToString());
            }
        }

        public override Volume.VolumeType ConvertJsonForField(string value, IJsonPopulationSettings settings)
        {
            // For example, "FlexVol" yields VolumeType.FlexVol, but "flexvol" falls through to the
            // exception.
            switch (value)
            {
                case "FlexVol":
                    return Volume.VolumeType.FlexVol;
                case "TradVol":
                    return Volume.VolumeType.TradVol;
                case "InfiniVol":
                    return Volume.VolumeType.InfiniVol;
            }
            throw new ArgumentOutOfRangeException("unknown volume type", 
                new System.Collections.Generic.KeyNotFoundException(value));
        }
    }
}
