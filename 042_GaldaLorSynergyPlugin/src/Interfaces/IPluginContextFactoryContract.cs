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
    public abstract class IPluginContextFactoryContract : IPluginContextFactory
    {
        /// <summary>
        /// Always returns null. The framework must not rely on this contract to build contexts.
        /// </summary>
        public IPluginContext MakePluginContext(IPlugin plugin, ScenarioModel model)
        {
            return null;
        }
    }
}
