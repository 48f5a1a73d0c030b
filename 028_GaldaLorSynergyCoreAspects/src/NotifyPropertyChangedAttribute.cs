#region Using Directives
using System;
#endregion

namespace GaldaLor.Synergy.Core.Aspects
{
    /// <summary>
    /// Another name for AutoNotifyPropertyChangedAttribute, placed on classes.
    /// </summary>
    [Serializable]
    public sealed class NotifyPropertyChangedAttribute : AutoNotifyPropertyChangedAttribute
    {
    }
}
