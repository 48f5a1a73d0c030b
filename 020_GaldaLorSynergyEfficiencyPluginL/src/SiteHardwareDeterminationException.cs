/*
 * Signals that no storage systems satisfying a site's constraints could be found or exported; the
 * site solution catches it from the single-system solver and falls back to several systems.
 */
using System;
using System.Runtime.Serialization;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic {
    /// <summary>
    /// Rather than returning odd things like <see langword="default(T)"/>
    /// to indicate failure, when we are unable to determine a collection of
    /// constraint-satisfying, site adequate storage systems, we throw this
    /// exception.
    /// </summary>
    [Serializable]
    public class SiteHardwareDeterminationException : Exception {
        public SiteHardwareDeterminationException() { }
        public SiteHardwareDeterminationException(string message) : base(message) { }
        public SiteHardwareDeterminationException(string message, Exception inner) : base(message, inner) { }
        /// <summary>
        /// Serialization constructor that rebuilds the exception from serialized data, as the
        /// Serializable attribute expects.
        /// </summary>
        protected SiteHardwareDeterminationException(
        SerializationInfo info,
        StreamingContext context)
            : base(info, context) { }
    }
}
