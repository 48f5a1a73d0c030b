using System.Collections;
using System.Collections.Generic;

using GaldaLor.Synergy.Plugin.Interfaces;
using GaldaLor.Synergy.RequirementsWorkbench.Interfaces;

namespace GaldaLor.Synergy.Plugin
{
    /// <summary>
    /// Requirement plugins are collected and provided via this interface.
    /// </summary>
    public interface ICollectRequirementTypes : IEnumerable<IRequirementsType>
    {
        /// <summary>
        /// Looks up a requirement type by identifier; an unknown identifier throws rather than
        /// returning null.
        /// </summary>
        IRequirementsType this[string requirementTypeIdentifier] { get; }

        /// <summary>
        /// Fallback requirement type used when no specific identifier matches.
        /// </summary>
        IRequirementsType PluginOfLastResort { get; }
    }
}
