#region Using Directives
using System;
#endregion

namespace GaldaLor.Synergy.Core.Aspects
{
    /// <summary>
    /// Marks a notifying class whose base classes carry the notification aspect as well.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class MultipleSelfInheritanceAttribute : Attribute
    {
    }
}
