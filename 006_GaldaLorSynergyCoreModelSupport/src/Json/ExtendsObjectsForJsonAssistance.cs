/*
 * Copies every readable, non-indexed public property of an object into a new JsonObject keyed by
 * the exact property name, with none of the AutoJson attributes or field rules applied.
 */
using System.Reflection;

namespace GaldaLor.Synergy.Core.ModelSupport.Json
{
    public static class ExtendsObjectsForJsonAssistance
    {
        public static JsonObject ToJsonObject (this object ob)
        {
            var change = new JsonObject();
            foreach (PropertyInfo pi in ob.GetType().GetProperties())
            {
                if (!pi.CanRead || pi.GetIndexParameters().Length > 0)
                    continue;
                change[pi.Name] = pi.GetValue(ob, null);
            }
            return change;
        }
    }
}
