/*
 * Pairs one category with its visible plugins, sorted by Order.
 */
using System.Collections.Generic;
using System.Linq;

using GaldaLor.Synergy.Plugin.Interfaces;

namespace GaldaLor.Synergy.Plugin
{
    public class PluginGroup
    {
        public PluginGroup(IPluginCategory category, IEnumerable<IPlugin> plugins)
        {
            Category = category;
            // The list is taken once, so plugins whose visibility changes later are neither added
            // nor removed.
            Plugins = plugins.Where(p => p.Category.Equals(category) && p.IsVisible()).OrderBy(p => p.Order).ToList();
        }

        public IPluginCategory Category { get; set; }

        public ICollection<IPlugin> Plugins { get; private set; }

        public bool IsVisible
        {
            // Each stored plugin is checked again now, so the group hides once all of its plugins
            // report not visible.
            get { return Plugins.Where(p => p.IsVisible()).Count() > 0; }
        }
    }
}
