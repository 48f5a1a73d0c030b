/*
 * Flattens an object's public instance properties into pairs of owner object and PropertyInfo.
 * With recursion on, a property whose type is in the same namespace as the owner's type is
 * replaced by the properties of its value, at every depth. A property is yielded itself only when
 * that expansion produced nothing.
 */
using System.Collections.Generic;
using System.Reflection;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic.Reports.Specific
{
    public class PropertyMap
    {
        public object Object { get; set; }
        public PropertyInfo Property { get; set; }
        public static IEnumerable<PropertyMap> GetProperties(object o, bool recurse)
        {
            foreach (var prop in o.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                int countWritten = 0;
                
                // The test compares the namespace of the current object's type; for example, an
                // options object holding a cost-basis object of the same namespace yields the cost
                // basis's properties instead of the cost basis itself.
                if( recurse && o.GetType().Namespace == prop.PropertyType.Namespace)
                {
                    object value = prop.GetValue(o, null);

                    if (value != null)
                    foreach (PropertyMap firstObject in GetProperties(value, true))
                    {
                        ++countWritten;

                        yield return firstObject;
                    }
                }
                
                // Also covers nested values that expose no public properties, so such a property
                // still appears once.
                if (0 == countWritten)
                yield return new PropertyMap { Object = o, Property = prop };
            }
        }
    }
}
