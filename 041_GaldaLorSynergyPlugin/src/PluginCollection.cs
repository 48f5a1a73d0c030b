/*
 * Exported to MEF as ICollectPlugins, it receives every discovered IPlugin through its importing
 * constructor and copies them into a list. It then builds the visible groups from
 * PluginHelper.AllCategories.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

using GaldaLor.Synergy.Plugin.Interfaces;

namespace GaldaLor.Synergy.Plugin
{
    [Export(typeof(ICollectPlugins))]
    public class PluginCollection : ICollectPlugins
    {
        private List<IPlugin> plugins;

        public IEnumerable<PluginGroup> VisiblePluginGroups { get; private set; }

        public IPlugin this[string id]
        {
            // SingleOrDefault returns null for an unknown id and throws if two plugins share the
            // id.
            get { return plugins.SingleOrDefault(p => p.Id.Equals(id)); }
        }


        [ImportingConstructor]
        private PluginCollection([ImportMany] IEnumerable<IPlugin> discoveredPlugins)
        {
            plugins = discoveredPlugins.ToList();

            PluginCategory[] categories = PluginHelper.AllCategories;
            // This is a deferred query, so the groups are rebuilt each time it is enumerated.
            // Categories with no visible plugin are dropped.
            VisiblePluginGroups = categories.Select(c => new PluginGroup(c, this)).Where(pg => pg.IsVisible);
        }

        public IEnumerator<IPlugin> GetEnumerator()
        {
            return plugins.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return plugins.GetEnumerator();
        }
    }
}
