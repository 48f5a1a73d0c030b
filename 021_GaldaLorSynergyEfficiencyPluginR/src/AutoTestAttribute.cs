/*
 * Class-only, single-use, non-inherited marker attribute with a settable Disabled flag that
 * defaults to false.
 */
using System;

namespace GaldaLor.Synergy.EfficiencyPlugin.Reporting {
    [AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
    public sealed class AutoTestAttribute : Attribute {
        public AutoTestAttribute() {
            this.Disabled = false;
        }

        public bool Disabled { get; set; }
    }
}
