/*
 * Reflection helpers for field-level work: collecting non-public instance fields across a type's
 * whole hierarchy, merging a backing field's attributes with those of its auto-property,
 * classifying fields not copied by default, and reducing a type's fields to a short audit
 * signature. AutoJson relies on the field walk and the merged attributes to decide what it saves
 * and loads.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Reflection;

namespace GaldaLor.Synergy.Core.ModelSupport
{
    //* Why: Various methods need to help deal with fields. Hence a helper.
    public static class FieldReflectionHelper
    {
        /// <summary>
        /// Yields the type's own non-public instance fields first, then those of each base type in
        /// turn; recursion ends when BaseType is null above object. Public fields are not included.
        /// </summary>
        public static IEnumerable<FieldInfo> FindAllFieldsIncludingUnsafeFields(this Type type)
        {
            if (type == null)
                return Enumerable.Empty<FieldInfo> ();

            //* don't use BindingFlags.DeclaredOnly because then you miss aspect attributes.
            return type.GetFields (BindingFlags.NonPublic | BindingFlags.Instance).Concat (type.BaseType.FindAllFieldsIncludingUnsafeFields ());
        }

        public static bool IsAspectField(this FieldInfo field)
        {
            return field.Name.StartsWith ("<>z__aspect");
        }

        public static bool IsLazyField(this FieldInfo field)
        {
            // Matches only fields whose type is constructed from Lazy<> itself.
            return field.FieldType.IsGenericType && typeof(Lazy<>).IsAssignableFrom (field.FieldType.GetGenericTypeDefinition ());
        }

        public static bool IsNonSerialized(this FieldInfo field)
        {
            return field.GetCustomAttributes (typeof(NonSerializedAttribute), false).Length > 0;
        }

        public static bool MustNotCopyByDefault(this FieldInfo field)
        {
            // True when any of the three tests holds; AnyApply stops at the first that does.
            return field.AnyApply (IsAspectField, IsLazyField, IsNonSerialized);
        }

        public static Func<FieldInfo, bool> Not(this Func<FieldInfo, bool> func)
        {
            return field => ! func (field);
        }

        public static bool AnyApply(this FieldInfo field, params Func<FieldInfo, bool>[] funcs)
        {
            return funcs.Any (func => func (field));
        }

        /// <summary>
        /// Sorting by name makes the result independent of reflection order. Each field gives
        /// "name&lt;TAB&gt;type full name&lt;TAB&gt;sorted attribute texts", the lines are joined
        /// with newlines, and the hash prints as eight lowercase hex digits, so a hash of 255 gives
        /// "000000ff".
        /// </summary>
        public static string GetAuditSignature(this Type type)
        {
            var fieldDescriptions = from fi in FindAllFieldsIncludingUnsafeFields (type).OrderBy (fi => fi.Name)
                                    select GetSpecificationForAudit (fi);

            var combined = string.Join ("\n", fieldDescriptions);

            return string.Format ("{0:x8}", GetStableHash (combined));
        }

        private static int GetStableHash(string text)
        {
            unchecked {
                int hash = 0;
                foreach (char c in text)
                    hash = hash * 31 + c;
                return hash;
            }
        }

        public static string GetSpecificationForAudit(this FieldInfo fi)
        {
            // Uses attribute ToString texts such as "FieldName=id", so only attributes that
            // override ToString contribute their arguments.
            var attNames = fi.GetFieldAndAutoPropertyAttributes ().Select (att => att.ToString ()).OrderBy (str => str);
            return string.Format ("{0}\t{1}\t{2}", fi.Name, fi.FieldType.FullName, string.Join (",", attNames));
        }

        /// <summary>
        /// The field's own attributes come first, then those of the matching auto-property, so
        /// AutoJson finds attributes placed on either one.
        /// </summary>
        public static Attribute[] GetFieldAndAutoPropertyAttributes (this FieldInfo fi)
        {
            var atts = GetDirectFieldAttributes (fi).ToArray ();
            var attsInProperty = GetAutoPropertyAttributes (fi).ToArray ();

            return atts.Concat (attsInProperty).ToArray ();
        }

        private static IEnumerable<Attribute> GetDirectFieldAttributes(this FieldInfo fi)
        {
            return fi.GetCustomAttributes (false).OfType<Attribute> ();
        }

        private static IEnumerable<Attribute> GetAutoPropertyAttributes(this FieldInfo fi)
        {
            // Backing fields are recognised by the "<Name>k__BackingField" pattern; property
            // attributes are read with inherit set to true, whereas field attributes are read
            // without it.
            if (fi.Name.StartsWith ("<") && fi.Name.EndsWith (">k__BackingField")) {
                var name = fi.Name.Split (new char[]{ '<', '>' }) [1]; //* An auto-property.

                var bf = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                var propertyInfo = fi.DeclaringType.GetProperty (name, bf);
                var propertyAtts = propertyInfo.GetCustomAttributes (true).OfType<Attribute> ();

                return propertyAtts;
            } else {
                return Enumerable.Empty<Attribute> ();
            }
        }
    }
}
