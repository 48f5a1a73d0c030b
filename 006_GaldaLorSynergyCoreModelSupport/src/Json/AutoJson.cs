/*
 * Maps an object's non-public instance fields, including auto-property backing fields, to and from
 * JsonObject entries, with the nested attribute classes steering each field.
 * GetAutoJsonFieldSpecification is the shared pipeline: it walks the fields through
 * FieldReflectionHelper, merges field and property attributes, drops ignored fields, picks a JSON
 * name, and keeps only fields that have a converter or are of string or value type.
 * SaveStateToJsonObject and LoadStateFromJsonObject both consume that list and run converters in
 * opposite directions. Child collections go through the array helpers, which call each child's own
 * IPopulateJsonObject methods.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System;
using System.Reflection;
using System.Linq;

namespace GaldaLor.Synergy.Core.ModelSupport.Json
{
    /// <summary>
    /// The nested attributes derive from this base, and the static methods find them with OfType
    /// over the arrays built by GetFieldAndAutoPropertyAttributes.
    /// </summary>
    public abstract class AutoJson : Attribute
    {

        #region declarations

        /// <summary>
        /// With no mode it ignores the field in every output mode; with a mode, it ignores the
        /// field only when the settings' TargetOutputMode equals that mode. It has no ToString
        /// override, so its mode does not appear in audit specifications.
        /// </summary>
        [AttributeUsage (AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
        public sealed class IgnoreAttribute : AutoJson
        {
            private readonly OutputMode targetMode;

            public IgnoreAttribute() : this(OutputMode.AnyMode) {
            }

            public IgnoreAttribute(OutputMode mode) {
                targetMode = mode;
            }

            public OutputMode TargetMode {
                get { return targetMode; }
            }
        }

        /// <summary>
        /// A field marked this way is still saved, but LoadStateFromJsonObject skips writing it,
        /// just as it does for readonly (InitOnly) fields.
        /// </summary>
        [AttributeUsage (AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
        public sealed class ReadOnlyAttribute : AutoJson
        {
            public ReadOnlyAttribute ()
            {
            }
        }

        /// <summary>
        /// The name given here is used as the JSON key as written, instead of the lower-cased
        /// default, and it also keeps a NonSerialized field in the output. Its ToString text enters
        /// the audit specification, so renaming changes the type's audit signature.
        /// </summary>
        [AttributeUsage (AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
        public sealed class FieldNameAttribute : AutoJson
        {
            private readonly string name;

            public string Name {
                get { return name; }
            }

            public FieldNameAttribute(string name) {
                this.name = name;
            }
        
            public override string ToString ()
            {
                return string.Format ("FieldName={0}", name);
            }
        }


        /// <summary>
        /// ShouldOmit uses the target's own Equals, so the boxed types must match: a target of int
        /// 0 against a long 0 gives false.
        /// </summary>
        [AttributeUsage (AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
        public sealed class OmitIfEqualsAttribute : AutoJson
        {
            private readonly object target;

            public object Target {
                get { return target; }
            }

            public bool ShouldOmit (object fieldValue)
            {
                return target.Equals (fieldValue);
            }

            public OmitIfEqualsAttribute(object target) {
                this.target = target;
            }
        
            public override string ToString ()
            {
                return string.Format ("OmitIfEquals={0}", target);
            }
        }


        /// <summary>
        /// Read only by GetAutoJsonFieldFlattenedComplexObjectNameBase, which returns this base for
        /// the field whose JSON name is requested.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
        public sealed class FlattenComplexObjectNameAttribute : AutoJson
        {
            private readonly string flattenedObjectNameBase;
            
            public string FlattenedObjectNameBase
            {
                get
                {
                    return flattenedObjectNameBase;
                }
            }

            public FlattenComplexObjectNameAttribute(string fieldBaseName)
            {
                flattenedObjectNameBase = fieldBaseName;
            }
        }

        /// <summary>
        /// The converter type must implement IJsonFieldConverter&lt;TField, TJson&gt; exactly once
        /// and have a parameterless constructor, because the constructor instantiates it and
        /// compiles both conversion delegates immediately. Reflection creates fresh attribute
        /// instances on each GetCustomAttributes call, so this work is repeated for every
        /// retrieval.
        /// </summary>
        [AttributeUsage (AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
        public sealed class ConverterAttribute : AutoJson
        {
            private readonly Type converterType;
            private readonly object converter;

            private readonly Func<object, IJsonPopulationSettings, object> convertJsonForFieldCaller;
            private readonly Func<object, IJsonPopulationSettings, object> convertFieldForJsonCaller;

            public object ConverterType {
                get { return converterType; }
            }

            public ConverterAttribute (Type converterType)
            {
                this.converterType = converterType;
                this.converter = CreateConverter ();
                this.convertJsonForFieldCaller = MakeConvertJsonForFieldCaller();
                this.convertFieldForJsonCaller = MakeConvertFieldForJsonCaller();
            }

            /// <summary>
            /// Resolves the Convert.ChangeType(object, Type) overload once, shared by all converter
            /// attributes.
            /// </summary>
            private static readonly MethodInfo ChangeTypeMethod = typeof(Convert).GetMethod("ChangeType", new Type[]{typeof(object), typeof(Type)});

            public static bool IsJsonFieldConverterInterface (Type type)
            {
                return type.IsGenericType && type.GetGenericTypeDefinition () == typeof(IJsonFieldConverter<,>);
            }

            /// <summary>
            /// TField is the first generic argument and TJson the second, so
            /// IJsonFieldConverter&lt;DateTime, string&gt; gives TField DateTime and TJson string.
            /// </summary>
            public Type TJson { get { return ConversionInterfaceType.GetGenericArguments () [1]; } }

            public Type TField { get { return ConversionInterfaceType.GetGenericArguments () [0]; } }

            public Type ConversionInterfaceType {
                get {
                    return converterType.GetInterfaces ().Single (IsJsonFieldConverterInterface);
                }
            }

            private object CreateConverter ()
            {
                return Activator.CreateInstance (converterType);

            }

            public object ConvertFieldForJson (object field, IJsonPopulationSettings settings)
            {
                return convertFieldForJsonCaller (field, settings);
            }

            public object ConvertJsonForField (object json, IJsonPopulationSettings settings)
            {
                return convertJsonForFieldCaller (json, settings);
            }

            /// <summary>
            /// Builds (obj, settings) =&gt;
            /// (object)converter.ConvertJsonForField((TJson)Convert.ChangeType(obj, TJson),
            /// settings). ChangeType first normalises the raw JSON value: a long 3 for an int TJson
            /// becomes int 3, whereas casting the boxed long straight to int would throw.
            /// </summary>
            private Func<object, IJsonPopulationSettings, object> MakeConvertJsonForFieldCaller ()
            {
                var parmObj = Expression.Parameter (typeof(object));
                var valFromJson = Expression.Call (null, ChangeTypeMethod, parmObj, Expression.Constant (TJson));
                var valCastFromJsonTo_TJson = Expression.Convert (valFromJson, TJson);
                var parmSettings1 = Expression.Parameter (typeof(IJsonPopulationSettings));

                var m = GetConversionMethod ("ConvertJsonForField");

                var convertedResult = Expression.Call (Expression.Constant (converter), m, valCastFromJsonTo_TJson, parmSettings1);
                var convertedResultAsObject = Expression.Convert (convertedResult, typeof(object));
                var lambda = Expression.Lambda<Func<object, IJsonPopulationSettings, object>> (convertedResultAsObject, 
                                 new ParameterExpression[]{parmObj, parmSettings1});
                return lambda.Compile ();
            }

            /// <summary>
            /// Builds (obj, settings) =&gt; (object)converter.ConvertFieldForJson((TField)obj,
            /// settings). There is no ChangeType step here, so the field value must already be a
            /// TField or the cast throws.
            /// </summary>
            private Func<object, IJsonPopulationSettings, object> MakeConvertFieldForJsonCaller ()
            {
                var parmObj = Expression.Parameter (typeof(object));
                var parmSettings1 = Expression.Parameter (typeof(IJsonPopulationSettings));

                var valFromField = Expression.Convert (parmObj, TField);

                var m = GetConversionMethod ("ConvertFieldForJson");
                var convertedResult = Expression.Call (Expression.Constant (converter), m, valFromField, parmSettings1);
                var convertedResultAsObject = Expression.Convert (convertedResult, typeof(object));
                var lambda = Expression.Lambda<Func<object, IJsonPopulationSettings, object>> (convertedResultAsObject, 
                                 new ParameterExpression[]{parmObj, parmSettings1});
                return lambda.Compile ();

            }

            /// <summary>
            /// Prefers a public method of that name on the converter type. When the interface is
            /// implemented explicitly there is no such method, so the interface's own method is
            /// taken, and a call on the converter constant dispatches to it.
            /// </summary>
            private MethodInfo GetConversionMethod (string methodName)
            {
                MethodInfo m = converterType.GetMethod (methodName);
                if (m == null) {
                    var converterInterface = converterType.GetInterfaces ().Single (IsJsonFieldConverterInterface);
                    m = converterInterface.GetMethod (methodName);
                }
                return m;
            }
    
            public override string ToString ()
            {
                return string.Format ("Converter={0}", converterType.Name);
            }
        }
        #endregion

        #region API




        /// <summary>
        /// Scans every non-ignored field rather than stopping at the first name match, so when
        /// several fields map to complexFieldName, a later one carrying the attribute overrides an
        /// earlier one. Returns null when no field matches or none carries the attribute.
        /// </summary>
        public static string GetAutoJsonFieldFlattenedComplexObjectNameBase(Type type, string complexFieldName, IJsonPopulationSettings settings)
        {
            var effectiveSettings = settings ?? PopulationSettings.Null;
            string flattenedObjectBase = null;

            IEnumerable<FieldInfo> fieldsIncludingPrivateOnes = FieldReflectionHelper.FindAllFieldsIncludingUnsafeFields(type);
            foreach (FieldInfo field in fieldsIncludingPrivateOnes)
            {
                var atts = FieldReflectionHelper.GetFieldAndAutoPropertyAttributes(field);
                if (ShouldIgnoreFieldBecauseOfItsAttributes(atts, effectiveSettings)) 
                    continue;
                var name = GetFieldJsonName(field, atts);

                if (name.Equals(complexFieldName))
                {
                    var flattenAtt = atts.OfType<FlattenComplexObjectNameAttribute>().SingleOrDefault();
                    if (flattenAtt != null)
                    {
                        flattenedObjectBase = flattenAtt.FlattenedObjectNameBase;
                    }
                }

            }

            return flattenedObjectBase;
        }

        public static IEnumerable<FieldSpec> GetAutoJsonFieldSpecification(Type type, IJsonPopulationSettings settings)
        {
            // With null settings, PopulationSettings.Null targets AnyMode, so Ignore(AnyMode)
            // still applies but an Ignore with any other mode does not. Results are yielded lazily
            // and reflection runs again on each enumeration.
            var effectiveSettings = settings ?? PopulationSettings.Null;
            IEnumerable<FieldInfo> fieldsIncludingPrivateOnes = FieldReflectionHelper.FindAllFieldsIncludingUnsafeFields(type);
            foreach (FieldInfo field in fieldsIncludingPrivateOnes)
            {
                var atts = FieldReflectionHelper.GetFieldAndAutoPropertyAttributes(field);
                if (ShouldIgnoreFieldBecauseOfItsAttributes(atts, effectiveSettings)) 
                    continue;

                var name = GetFieldJsonName(field, atts);

                var converterAtt = atts.OfType<ConverterAttribute>().SingleOrDefault();
                if (converterAtt != null)
                {
                    yield return new FieldSpec(field, name, converterAtt, atts);
                } else if (field.FieldType == typeof(string) || field.FieldType.IsValueType)
                {
                    yield return new FieldSpec(field, name, null, atts);
                }
            }
        }

        public static IEnumerable<string> ListAutoJsonFieldNames(Type type, IJsonPopulationSettings settings)
        {
            return GetAutoJsonFieldSpecification(type, settings).Select(spec => spec.FieldJsonName);
        }
    
        /// <summary>
        /// Writes one entry per specified field, except one whose OmitIfEquals target equals its
        /// value, and overwrites any existing key with the same name.
        /// Converters receive the settings exactly as passed, possibly null, while field selection
        /// falls back to PopulationSettings.Null.
        /// </summary>
        public static void SaveStateToJsonObject (object source, JsonObject json, IJsonPopulationSettings settings)
        {

            foreach (var fieldSpec in GetAutoJsonFieldSpecification(source.GetType(), settings))
            {
                var val = fieldSpec.FieldInfo.GetValue(source);
                var omitAtt = fieldSpec.FieldAndAutoPropertyAttributes.OfType<OmitIfEqualsAttribute>().SingleOrDefault();
                if (omitAtt != null && omitAtt.ShouldOmit(val))
                    continue;
                if (fieldSpec.FieldConverter != null)
                {
                    val = fieldSpec.FieldConverter.ConvertFieldForJson(val, settings);
                }
                json[fieldSpec.FieldJsonName] = val;
            }
        }

        /// <summary>
        /// A field is skipped when an Ignore attribute matches the output mode, or when it is
        /// NonSerialized and lacks an explicit FieldName.
        /// </summary>
        private static bool ShouldIgnoreFieldBecauseOfItsAttributes(Attribute[] atts, IJsonPopulationSettings settings)
        {
            return FieldIsMarkedIgnoredForAllOrTheseSettings (atts, settings) || FieldIsNonSerializableAndLacksExplicitJsonPropertyName (atts);
        }

        private static bool FieldIsMarkedIgnoredForAllOrTheseSettings (Attribute[] atts, IJsonPopulationSettings settings)
        {
            // settings is non-null here because callers pass the effective settings.
            Func<OutputMode, bool> outputModeMatchesSettings = mode => OutputModeIsDefaultOrMatchesOurEffectiveOutputMode (mode, settings.TargetOutputMode);
            return atts.OfType<IgnoreAttribute> ().Select (att => att.TargetMode).Any (outputModeMatchesSettings);
        }

        private static bool OutputModeIsDefaultOrMatchesOurEffectiveOutputMode(OutputMode attMode, OutputMode effMode)
        {
            return attMode.Equals(OutputMode.AnyMode) || attMode.Equals(effMode);
        }

        private static bool FieldIsNonSerializableAndLacksExplicitJsonPropertyName(Attribute[] atts)
        {
            return atts.OfType<NonSerializedAttribute>().Any() && !atts.OfType<FieldNameAttribute>().Any();
        }

        /// <summary>
        /// Checked only on load; fields failing this check are still saved.
        /// </summary>
        private static bool ShouldNotWriteBecause(FieldInfo field, Attribute[] atts)
        {
            return field.Attributes.HasFlag(FieldAttributes.InitOnly) ||
                atts.OfType<ReadOnlyAttribute>().Any ();
        }

        /// <summary>
        /// Auto-property backing fields carry CompilerGeneratedAttribute, and any other field with
        /// that attribute is handled the same way on load.
        /// </summary>
        private static bool IsProbablyBackingField(Attribute[] atts)
        {
            return atts.OfType<System.Runtime.CompilerServices.CompilerGeneratedAttribute> ().Any ();
        }

        private static string GetFieldJsonName (FieldInfo field, Attribute[] atts)
        {
            // For example, an auto-property MyValue with no FieldName becomes "myvalue".
            return GetExplicitFieldNameFrom (atts) ?? GetDefaultFieldName (field).ToLowerInvariant ();
        }

        private static string GetExplicitFieldNameFrom (Attribute[] atts)
        {
            // SingleOrDefault throws if the merged array holds two FieldName attributes, for
            // instance one on the backing field and one on its property.
            var fieldNameAttribute = atts.OfType<FieldNameAttribute> ().SingleOrDefault ();
            if (fieldNameAttribute != null)
                return fieldNameAttribute.Name;

            return null;
        }

        private static string GetFieldFlattenComplexObjectNameBase(FieldInfo field, Attribute[] atts)
        {
            var fieldNameAttribute = atts.OfType<FlattenComplexObjectNameAttribute>().SingleOrDefault();
            if (fieldNameAttribute != null)
                return fieldNameAttribute.FlattenedObjectNameBase;

            return null;
        }
        private static string GetDefaultFieldName (FieldInfo field)
        {
            // Splitting "<Count>k__BackingField" on '<' and '>' yields "", "Count" and
            // "k__BackingField", so index 1 is the property name.
            if (field.Name [0] == '<') {
                return field.Name.Split (new char[]{ '<', '>' }) [1]; //* An auto-property.  Don't want all the junk around the actual name.
            } else
                return field.Name;
        }
    
        /// <summary>
        /// Only fields whose JSON name is present in json and that are writable are touched; fields
        /// whose key is missing keep their current value.
        /// </summary>
        public static void LoadStateFromJsonObject (object destination, JsonObject json, IJsonPopulationSettings settings)
        {
            IEnumerable<FieldSpec> fieldSpecs = GetAutoJsonFieldSpecification (destination.GetType (), settings);
            var validFieldSpecs = fieldSpecs.Where (spec => json.ContainsKey (spec.FieldJsonName)).Where (
                                      spec => !ShouldNotWriteBecause (spec.FieldInfo, spec.FieldAndAutoPropertyAttributes));

            foreach (var fieldSpec in validFieldSpecs) {
                var jsonValue = json [fieldSpec.FieldJsonName];
                if (fieldSpec.FieldConverter != null) {
                    jsonValue = fieldSpec.FieldConverter.ConvertJsonForField(jsonValue, settings);
                }
                // Nullable fields are converted to their underlying type because
                // Convert.ChangeType cannot target Nullable<T>; for an int? field, a JSON long 7
                // becomes int 7.
                var targetFieldType = Nullable.GetUnderlyingType (fieldSpec.FieldInfo.FieldType) ?? fieldSpec.FieldInfo.FieldType;
                if (jsonValue != null)
                    jsonValue = targetFieldType.IsEnum ? Enum.ToObject (targetFieldType, jsonValue) : Convert.ChangeType (jsonValue, targetFieldType);
                // A backing field is assigned through its property's setter, found by the
                // unwrapped name via CachingPropertyInfoGetter, so any setter logic runs; plain
                // fields are written directly.
                if (IsProbablyBackingField (fieldSpec.FieldAndAutoPropertyAttributes)) {
                    var originalPropertyName = GetDefaultFieldName (fieldSpec.FieldInfo);
                    var propInfo = CachingPropertyInfoGetter.DefaultInstance.GetPropertyInfo (destination, originalPropertyName);
                    propInfo.SetValue (destination, jsonValue, null);
                } else {
                    fieldSpec.FieldInfo.SetValue (destination, jsonValue);
                }
            }

        }

        /// <summary>
        /// Returns null rather than an empty array when settings exclude T, while null settings
        /// include everything. Children receive a wrapper that reports IsTopLevelObject as false.
        /// </summary>
        public static JsonArray SaveChildrenToJsonArray<T>(IEnumerable<T> children, IJsonPopulationSettings settings)
            where T: IPopulateJsonObject
        {
            if (settings != null && ! settings.ShouldIncludeChildrenOfType<T>())
                return null;
            var effectiveSettings = new JsonPopulationSettingsWrapperForChildren(settings);
            JsonArray array = new JsonArray();
            foreach (var child in children)
            {
                var json = new JsonObject();
                child.SaveStateToJsonObject(json, effectiveSettings);
                array.Add(json);
            }
            return array;
        }

        /// <summary>
        /// Does nothing when propname is absent. A present value that is not a JsonArray makes the
        /// cast throw, and a JSON null arrives as a null array, which is ignored.
        /// </summary>
        public static void LoadChildrenFrom<T>(JsonObject json, string propname,
            Func<T> createParentedChild, IJsonPopulationSettings settings)
            where T: IPopulateJsonObject
        {
            if (json.ContainsKey (propname))
                LoadChildrenFromJsonArray<T> ((JsonArray)json [propname], createParentedChild, settings);
        }

        public static void LoadChildrenFromJsonArray<T>(JsonArray children, 
            Func<T> createParentedChild, IJsonPopulationSettings settings)
            where T: IPopulateJsonObject
        {
            if (settings != null && ! settings.ShouldIncludeChildrenOfType<T>())
                return;
            if (children == null)
                return; // since jsondata may not specifically have any children.

            // OfType skips array elements that are not JsonObject. Children load with the original
            // settings, not the children wrapper used when saving.
            foreach (var ch in children.OfType<JsonObject>())
            {
                var child = createParentedChild();    // exception if we don't find a constructor w/ the parent.
                child.LoadStateFromJsonObject(ch, settings);    
            }
        }

        /// <summary>
        /// Holds the result of one field passing the filters: FieldConverter is null for plain
        /// string or value-type fields. The merged attribute array is kept so that load can check
        /// ReadOnly and CompilerGenerated without reflecting again.
        /// </summary>
        public class FieldSpec
        {
            public FieldInfo FieldInfo
            {
                get; private set;
            }
            public string FieldJsonName
            {
                get; private set;
            }
            public ConverterAttribute FieldConverter
            {
                get; private set;
            }
            public Attribute[] FieldAndAutoPropertyAttributes
            {
                get; private set;
            }
            public FieldSpec(FieldInfo info, string name, 
                ConverterAttribute converter, Attribute[] atts)
            {
                FieldInfo = info;
                FieldJsonName = name;
                FieldConverter = converter;
                FieldAndAutoPropertyAttributes = atts;
            }
        }
        #endregion

        public class PopulationSettings
        {
            /// <summary>
            /// Used wherever settings are null: it includes all children, is not top level, and
            /// targets AnyMode.
            /// </summary>
            public static readonly IJsonPopulationSettings Null = new NullPopulationSettings();

            class NullPopulationSettings: IJsonPopulationSettings
            {
                bool IJsonPopulationSettings.ShouldIncludeChildrenOfType<T>()
                {
                    return true;
                }

                bool IJsonPopulationSettings.IsTopLevelObject {
                    get { return false; }
                }

                OutputMode IJsonPopulationSettings.TargetOutputMode {
                    get { return OutputMode.AnyMode; }
                }
            }
        }
    }
}
