#region Using Directives
using System;
#endregion

namespace GaldaLor.Synergy.Core.Aspects
{
    /// <summary>
    /// AutoNotifyPropertyChangedAttribute for a class whose base class already notifies: the
    /// OnPropertyChanged methods found on the base are used for the properties declared here.
    /// </summary>
    [Serializable]
    public sealed class AutoNotifyPropertyChangedInheritedAttribute : AutoNotifyPropertyChangedAttribute
    {
    }
}
