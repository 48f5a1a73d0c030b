/*
 * Does the work behind the model's ISerializable implementations: GetObjectData writes every
 * serializable field of the object's class hierarchy under the names BinaryFormatter itself uses
 * (fields of the object's own class by name, inherited ones as "BaseClass+field"), and
 * SetObjectData reads them back. An IAdjustMyDeserialization object first sees each entry and may
 * replace its value or send it to a property instead, so files from older layouts still load.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace GaldaLor.Synergy.Core.ModelSupport.Serialization
{
    public static class SerializationAssistant
    {
        private const BindingFlags InstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static void GetObjectData(object target, SerializationInfo info, StreamingContext context)
        {
            foreach (var field in GetSerializableFields(target.GetType()))
            {
                info.AddValue(field.Key, field.Value.GetValue(target), field.Value.FieldType);
            }
        }

        public static void SetObjectData(object target, SerializationInfo info, StreamingContext context)
        {
            var type = target.GetType();
            var fields = GetSerializableFields(type);
            var adjuster = target as IAdjustMyDeserialization;

            foreach (SerializationEntry serializationEntry in info)
            {
                var adjustments = new EntryAdjustments(Entry.From(serializationEntry));
                if (adjuster != null)
                {
                    adjuster.AdjustDeserialization(adjustments);
                }

                if (adjustments.TargetPropertyName != null)
                {
                    var owner = type;
                    while (owner != null && adjustments.TargetClassName != null && owner.Name != adjustments.TargetClassName)
                    {
                        owner = owner.BaseType;
                    }
                    var property = owner == null ? null : owner.GetProperty(adjustments.TargetPropertyName, InstanceMembers);
                    if (property != null && property.CanWrite)
                    {
                        property.SetValue(target, ConvertTo(adjustments.Value, property.PropertyType), null);
                        continue;
                    }
                    Trace.TraceWarning("{0}: no writable property {1} for serialized entry {2}", type.Name, adjustments.TargetPropertyName, adjustments.OriginalEntry.Name);
                    continue;
                }

                FieldInfo field;
                if (fields.TryGetValue(adjustments.OriginalEntry.Name, out field))
                {
                    field.SetValue(target, ConvertTo(adjustments.Value, field.FieldType));
                }
                else
                {
                    // Entries of fields that no longer exist are left behind.
                    Trace.TraceWarning("{0}: no field for serialized entry {1}", type.Name, adjustments.OriginalEntry.Name);
                }
            }
        }

        /// <summary>
        /// Walks from the object's class up through its [Serializable] base classes, leaving out
        /// what FieldReflectionHelper says is not copied by default ([NonSerialized], Lazy and
        /// aspect fields).
        /// </summary>
        private static Dictionary<string, FieldInfo> GetSerializableFields(Type type)
        {
            var fields = new Dictionary<string, FieldInfo>();
            for (var declaring = type; declaring != null && declaring != typeof(object) && declaring.IsSerializable; declaring = declaring.BaseType)
            {
                foreach (var field in declaring.GetFields(InstanceMembers | BindingFlags.DeclaredOnly).Where(FieldReflectionHelper.Not(FieldReflectionHelper.MustNotCopyByDefault)))
                {
                    fields[declaring == type ? field.Name : declaring.Name + "+" + field.Name] = field;
                }
            }
            return fields;
        }

        private static object ConvertTo(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            return new FormatterConverter().Convert(value, type);
        }

        private class EntryAdjustments : IAdjustSerializationEntries
        {
            public EntryAdjustments(Entry originalEntry)
            {
                OriginalEntry = originalEntry;
                Value = originalEntry.Value;
            }

            public Entry OriginalEntry { get; private set; }

            public object Value { get; private set; }

            public string TargetPropertyName { get; private set; }

            public string TargetClassName { get; private set; }

            public void ReplaceValueWith<T>(T newValue)
            {
                Value = newValue;
            }

            public void ChangeTargetToProperty(string propertyName)
            {
                ChangeTargetToProperty(propertyName, null);
            }

            public void ChangeTargetToProperty(string propertyName, string baseClassName)
            {
                TargetPropertyName = propertyName;
                TargetClassName = baseClassName;
            }
        }
    }
}
