using System.Collections;
using System.Collections.Generic;

using GaldaLor.Synergy.Plugin.Interfaces;

namespace GaldaLor.Synergy.Plugin
{
    /// <summary>
    /// Maintains a collection of plugins, providing the specified instance of a plugin based on its identifier.
    /// </summary>
    public interface ICollectPlugins : IEnumerable<IPlugin>
    {
        /// <summary>
        /// Looks up a plugin by its Id; returns null when no plugin has that id.
        /// </summary>
        IPlugin this[string id] { get; }

        /// <summary>
        /// Groups in category order, containing only categories with at least one visible plugin.
        /// </summary>
        IEnumerable<PluginGroup> VisiblePluginGroups { get; }
    }
}
