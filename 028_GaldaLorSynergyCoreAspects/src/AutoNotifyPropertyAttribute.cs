#region Using Directives
using System;
#endregion

namespace GaldaLor.Synergy.Core.Aspects
{
    /// <summary>
    /// Placed on a single property to have its changes notified through the class's
    /// OnPropertyChanged. SetterModifier gives the accessibility of the setter, and
    /// OnChangedMethodNameSuffix is added to the name of the change method called.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class AutoNotifyPropertyAttribute : Attribute
    {
        public AccessModifier SetterModifier { get; set; }

        public string OnChangedMethodNameSuffix { get; set; }
    }
}
