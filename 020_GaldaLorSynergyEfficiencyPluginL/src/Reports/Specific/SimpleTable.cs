/*
 * Rows of cell texts for a slide table; BuildFromProperties makes one "display name, value" row
 * per browsable property (through PropertyMap, so nested option objects are flattened when asked).
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic.Reports.Specific
{
    public class SimpleTable : List<string[]>
    {
        public static SimpleTable BuildFromProperties(object o, bool recurse)
        {
            var table = new SimpleTable();
            foreach (PropertyMap map in PropertyMap.GetProperties(o, recurse))
            {
                PropertyDescriptor descriptor = TypeDescriptor.GetProperties(map.Object.GetType())[map.Property.Name];
                if (descriptor == null || !descriptor.IsBrowsable || map.Property.GetIndexParameters().Any())
                {
                    continue;
                }
                object value = map.Property.GetValue(map.Object, null);
                table.Add(new[] { descriptor.DisplayName ?? map.Property.Name, value == null ? string.Empty : value.ToString() });
            }
            return table;
        }
    }
}
