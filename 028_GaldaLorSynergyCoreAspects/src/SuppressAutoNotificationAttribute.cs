#region Using Directives
using System;
#endregion

namespace GaldaLor.Synergy.Core.Aspects
{
    /// <summary>
    /// Placed on a property of a class using AutoNotifyPropertyChangedAttribute to indicate
    /// that the property should *not* support autonotification.
    /// </summary>
    public class SuppressAutoNotificationAttribute : Attribute
    {
        /// <summary>
        /// Reason is optional and only descriptive; the aspect checks only that the attribute is
        /// present.
        /// </summary>
        public SuppressAutoNotificationAttribute()
            : this(null) { }

        public SuppressAutoNotificationAttribute(string reason)
        {
            Reason = reason;
        }

        public string Reason { get; set; }
    }
}
