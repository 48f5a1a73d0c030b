#region Using Directives
using System;
#endregion

namespace GaldaLor.Synergy.Core.Aspects
{
    /// <summary>
    /// Another name for AutoNotifyPropertyChangedAttribute: notifies changes of all public writable
    /// properties of the class.
    /// </summary>
    [Serializable]
    public sealed class AutoNotifyAllAttribute : AutoNotifyPropertyChangedAttribute
    {
    }
}
