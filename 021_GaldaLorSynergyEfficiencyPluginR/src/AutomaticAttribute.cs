/*
 * Marker attribute with no data, allowed once per class and not inherited.
 */
using System;

namespace GaldaLor.Synergy.EfficiencyPlugin.Reporting {
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public sealed class AutomaticAttribute : Attribute {
        public AutomaticAttribute() {
        }
    }
}
