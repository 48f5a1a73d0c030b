using System.Collections.Generic;

namespace com.galdalor.pelnevan.synergy.pluginAPI
{
    /// <summary>
    /// Keeps every old-style plug-in created in this process by its id, so saved MyPortfolio data
    /// can be matched with the plug-in that wrote it.
    /// </summary>
    public class SynergyPluginManager
    {
        private static readonly SynergyPluginManager instance = new SynergyPluginManager();

        private readonly Dictionary<string, ISynergyPlugin> dictPlugins = new Dictionary<string, ISynergyPlugin>();

        private SynergyPluginManager()
        {
        }

        public static SynergyPluginManager getInstance()
        {
            return instance;
        }

        internal void addPlugin(ISynergyPlugin plugin)
        {
            lock (this.dictPlugins)
            {
                this.dictPlugins[plugin.getPluginId()] = plugin;
            }
        }

        /// <summary>
        /// Null when no plug-in with this id has been created.
        /// </summary>
        public ISynergyPlugin getPluginById(string strPluginId)
        {
            ISynergyPlugin plugin = null;
            if (strPluginId != null)
            {
                lock (this.dictPlugins)
                {
                    this.dictPlugins.TryGetValue(strPluginId, out plugin);
                }
            }
            return plugin;
        }
    }
}
