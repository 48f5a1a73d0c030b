/*
 * Small helpers the sizer uses: integer ceiling division, a dictionary that creates missing
 * values, enum descriptions and a search for implementations of a type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    public static class Util
    {
        /// <summary>Smallest whole number of divisor-sized groups holding value: (10, 4) gives 3.</summary>
        public static int CeilInt(int value, int divisor)
        {
            return (value + divisor - 1) / divisor;
        }
    }

    /// <summary>Hands back a new value for a key read before it was set.</summary>
    public class AutomaticDictionary<TKey, TValue> : Dictionary<TKey, TValue> where TValue : new()
    {
        public new TValue this[TKey key]
        {
            get
            {
                TValue value;
                if (!TryGetValue(key, out value))
                {
                    value = new TValue();
                    base[key] = value;
                }
                return value;
            }
            set { base[key] = value; }
        }
    }
}

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic.Enums
{
    public static class EnumUtil
    {
        /// <summary>The member's Description attribute, else its name.</summary>
        public static string stringValueOf(Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            var description = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return description != null ? description.Description : value.ToString();
        }
    }
}

namespace GaldaLor.Synergy.Core
{
    public static class ReflectionHelper
    {
        /// <summary>The concrete classes of the assembly that implement or derive from T.</summary>
        public static IEnumerable<Type> FindSubTypesOf<T>(Assembly assembly)
        {
            return assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && typeof(T).IsAssignableFrom(t));
        }
    }
}
