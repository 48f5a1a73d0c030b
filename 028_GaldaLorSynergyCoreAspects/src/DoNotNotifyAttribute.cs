#region Using Directives
using System;
#endregion

namespace GaldaLor.Synergy.Core.Aspects
{
    /// <summary>
    /// Another name for SuppressAutoNotificationAttribute: the marked property is left out of
    /// autonotification.
    /// </summary>
    public sealed class DoNotNotifyAttribute : SuppressAutoNotificationAttribute
    {
    }
}
