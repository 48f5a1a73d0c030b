/*
 * Serializes non-primitive values, giving a bool with the result in an out parameter, and converts
 * a value back to a given Type.
 */
using System;

namespace GaldaLor.Synergy.Core.ModelSupport.Json
{
    /// <summary>
    /// References how JSON will be serialized.
    /// </summary>
    public interface IJsonSerializerStrategy
    {
        bool SerializeNonPrimitiveObject(object input, out object output);
        object DeserializeObject(object value, Type type);
    }
}
