/*
 * Marker attribute with no data, allowed once per method and not inherited.
 */
using System;

namespace GaldaLor.Synergy.EfficiencyPlugin.Reporting {
    [AttributeUsage(AttributeTargets.Method, Inherited = false, AllowMultiple = false)]
    public sealed class AutoTestInstanceCreatorAttribute : Attribute {
        public AutoTestInstanceCreatorAttribute() {
        }
    }
}
