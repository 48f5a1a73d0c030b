#region Using Directives
using System;
#endregion

namespace GaldaLor.Synergy.Core.Aspects
{
    /// <summary>
    /// Marks a property that aspects and tools walking the model's properties should pass over.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class RecommendIgnoreAttribute : Attribute
    {
    }
}
