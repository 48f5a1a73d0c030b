using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Plugin.Interfaces
{
    /// <summary>
    /// This interface provides the contract to convert a an IPlugin to an IPluginContext than can accessed by plugins.
    /// 
    /// It is only intended to be used during the framework control of plugins and will not be referenceable after the 
    /// plugins classes have been constructed.
    /// 
    /// This interface ensures that there is no way to convert the IPluginContext to an IPlugin instance.
    /// </summary>
    public interface IPluginContextFactory
    {
        /// <summary>
        /// The context returned is the only handle given to plugin code. It must not expose the
        /// IPlugin it wraps.
        /// </summary>
        IPluginContext MakePluginContext(IPlugin plugin, ScenarioModel model);
    }
}
