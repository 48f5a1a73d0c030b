/*
 * Converts ConstituentRoleType values to and from their JSON strings. Each enum member maps to a
 * string that matches its name exactly, so a value survives a round trip unchanged. The two
 * methods fail in different ways. An unmapped enum value raises NotImplementedException. An
 * unknown string raises ArgumentOutOfRangeException, with the bad text in an inner
 * KeyNotFoundException.
 */
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport.Json;
using System;
using System.Collections.Generic;

namespace GaldaLor.Synergy.Model.Things.Json.Converters
{
    public class ConstituentRoleTypeConverter : PopulatorBase<ConstituentRoleType, string>
    {
        public override string ConvertFieldForJson(ConstituentRoleType value, IJsonPopulationSettings settings)
        {
            // If a member is added to the enum without a case here, serialization fails for that
            // member.
            switch (value)
            {
                case ConstituentRoleType.NotConstituent:
                    return "NotConstituent";
                case ConstituentRoleType.Namespace:
                    return "Namespace";
                case ConstituentRoleType.Data:
                    return "Data";
                case ConstituentRoleType.OLS:
                    return "OLS";
                case ConstituentRoleType.NameSpaceMirror:
                    return "NameSpaceMirror";
                default:
                    throw new NotImplementedException(value.ToString());
            }
        }

        public override ConstituentRoleType ConvertJsonForField(string value, IJsonPopulationSettings settings)
        {
            // The match is exact and case-sensitive, so "data" or "Ols" is rejected. A null string
            // matches no case and also reaches the throw.
            switch (value)
            {
                case "NotConstituent":
                    return ConstituentRoleType.NotConstituent;
                case "Namespace":
                    return ConstituentRoleType.Namespace;
                case "Data":
                    return ConstituentRoleType.Data;
                case "OLS":
                    return ConstituentRoleType.OLS;
                case "NameSpaceMirror":
                    return ConstituentRoleType.NameSpaceMirror;
            }
            // This is reached only when no case returned, so the offending input is kept inside
            // the inner exception.
            throw new ArgumentOutOfRangeException("unknown volume type",
                new System.Collections.Generic.KeyNotFoundException(value));
        }
    }
}
