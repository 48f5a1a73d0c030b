#region Using Directives
using System;
#endregion

namespace GaldaLor.Synergy.Core.Aspects
{
    /// <summary>
    /// Placed on a property accessor; Never = true keeps changes made through it from being
    /// notified.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class OnChangeAttribute : Attribute
    {
        public bool Never { get; set; }
    }
}
