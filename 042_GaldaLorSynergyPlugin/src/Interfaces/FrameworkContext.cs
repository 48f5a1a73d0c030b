using System;

namespace GaldaLor.Synergy.Plugin.Interfaces
{
    public enum FrameworkContext
    {
        /// <summary>
        /// This is the value an enum field holds before it is assigned, because it is zero.
        /// </summary>
        Unknown, // If someone doesn't provide a framework context for an IPlugin, it should be marked unknown.
        Internal, // Anything related to internal roles
        External, // Anything related to partner or customer roles

        [Obsolete("Deprecated")]
        Partner_DEPRECATED = External,
        [Obsolete("Deprecated")]
        Customer_DEPRECATED = 3,

        // The names the host (MyPortfolio.Interface) and the plug-ins (SEA.Plugin and the pelnevan
        // importer) use for the same contexts: the sign-in's user and application contexts, and
        // the internal context in which ASUP search over the web is open.
        NotSet = Unknown,
        UserContext = Internal,
        AppContext = External,
        Asup = Internal,
        Web = Internal
    }
}
