#region Using Directives
using System;
using System.Collections.Generic;
#endregion

namespace GaldaLor.Synergy.Core.Aspects
{
    /// <summary>
    /// Placed on a property whose value follows from the named properties, so that its change
    /// notification goes with theirs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class ExtendedPropertyChangedAttribute : Attribute
    {
        public ExtendedPropertyChangedAttribute(params string[] propertyNames)
        {
            PropertyNames = propertyNames;
        }

        public IEnumerable<string> PropertyNames { get; private set; }
    }
}
