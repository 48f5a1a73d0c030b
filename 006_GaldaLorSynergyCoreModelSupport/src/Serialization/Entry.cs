/*
 * Describes one named, typed serialization value and matches it against a type or an
 * auto-property. The From overloads differ in the ObjectType they record: From<T> keeps the static
 * type T, From(string, object) always records object, and the SerializationEntry overload keeps
 * the entry's own type. Property matching compares Name with the compiler's backing-field naming
 * for auto-properties.
 */
using System.Security;
using System.Reflection;
using System;

namespace GaldaLor.Synergy.Core.ModelSupport.Serialization
{
    public class Entry
    {

        public static Entry From<T> (string name, T value)
        {
            return new Entry (name, typeof(T), value);
        }

        public static Entry From (string name, object value)
        {
            return new Entry (name, typeof(object), value);
        }

        public static Entry From (System.Runtime.Serialization.SerializationEntry entry)
        {
            return new Entry (entry.Name, entry.ObjectType, entry.Value);
        }

        private Entry ()
        {
        }

        public Entry (string name, System.Type objectType, object value)
        {
            Name = name;
            ObjectType = objectType;
            Value = value;
        }

        public readonly string Name;
        public readonly System.Type ObjectType;
        public readonly object Value;

        /// <summary>
        /// For example, an ObjectType of string matches MatchesType&lt;object&gt; and
        /// MatchesType&lt;string&gt; but not MatchesType&lt;int&gt;, and an entry made by
        /// From(string, object) matches only MatchesType&lt;object&gt;.
        /// </summary>
        public bool MatchesType<T> ()
        {
            return (typeof(T).IsAssignableFrom (ObjectType));
        }

        public bool MatchesProperty (string propertyName)
        {
            var encodedPropertyName = EncodePropertyName (propertyName);
            return (Name.Equals (encodedPropertyName));
        }

        public bool MatchesProperty<T> (string propertyName)
        {
            return (this.MatchesType<T> () && MatchesProperty (propertyName));
        }

        /// <summary>
        /// "Age" becomes "&lt;Age&gt;k__BackingField", and the two-argument form with base class
        /// name "Person" yields "Person+&lt;Age&gt;k__BackingField"; MatchesProperty compares only
        /// against the unqualified form, case-sensitively.
        /// </summary>
        public static string EncodePropertyName (string propertyName)
        {
            return String.Format ("<{0}>k__BackingField", propertyName);
        }


        public static string EncodePropertyName (string propertyName, string baseClassName)
        {
            return String.Format ("{1}+<{0}>k__BackingField", propertyName, baseClassName);
        }

    }
}
