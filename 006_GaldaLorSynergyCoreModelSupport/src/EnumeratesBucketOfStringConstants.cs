/*
 * Builds a map from each public string constant's value to its Description text or, lacking one,
 * its field name, gathering constants from the given type and every base type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GaldaLor.Synergy.Core.ModelSupport {

    public static class EnumeratesBucketOfStringConstants {

        public static Dictionary<string, string> GetMap(Type bucketType) {
            // GetValue ignores its argument for a constant; two constants with the same value make
            // ToDictionary throw ArgumentException.
            return GetAllDeclaredStringConstantFields(bucketType).ToDictionary(
                f => (string)f.GetValue(bucketType), 
                GetFieldDescriptionOrName);
        }

        private static IEnumerable<FieldInfo> GetAllDeclaredStringConstantFields(Type bucketType) {
            if (bucketType == null) {
                return Enumerable.Empty<FieldInfo>();
            }
            // Both Public and Literal must be set, so static readonly strings are left out; the
            // climb ends once BaseType is null above object.
            return bucketType.GetFields()
                .Where(f => f.FieldType.Equals(typeof(string)))
                .Where(fieldInfo => fieldInfo.Attributes.HasFlag(FieldAttributes.Public | FieldAttributes.Literal))
                .Concat(GetAllDeclaredStringConstantFields(bucketType.BaseType));
        }

        public static string GetFieldDescriptionOrName(FieldInfo info) {
            var descriptionAttr = info.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false)
                .OfType<System.ComponentModel.DescriptionAttribute>().SingleOrDefault();
            if (descriptionAttr != null) {
                return descriptionAttr.Description;
            }
            return info.Name;
        }

    }

}
