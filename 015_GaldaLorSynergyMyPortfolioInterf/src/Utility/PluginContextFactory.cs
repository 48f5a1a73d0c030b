using System.ComponentModel.Composition;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.Plugin.Interfaces;

namespace GaldaLor.Synergy.MyPortfolio.Interface.Utility
{
    /// <summary>
    /// Gives the scenario windows (ScenarioWindowFactory) a PluginContext for each plugin they
    /// host, with that plugin's own settings.
    /// </summary>
    [Export(typeof(IPluginContextFactory))]
    public class PluginContextFactory : IPluginContextFactory
    {
        private readonly IMaintainAllPluginSettings settings;

        [ImportingConstructor]
        public PluginContextFactory(IMaintainAllPluginSettings settings)
        {
            this.settings = settings;
        }

        public IPluginContext MakePluginContext(IPlugin plugin, ScenarioModel model)
        {
            return new PluginContext(settings.GetSettingsForPlugin(plugin.Id), plugin, model);
        }
    }
}
