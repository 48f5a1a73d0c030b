using GaldaLor.Synergy.Plugin.Interfaces;

namespace com.galdalor.pelnevan.synergy.plugins.importer
{
    /// <summary>
    /// The importers close through the host's Add Systems and Replace Systems buttons, which raise
    /// IPluginContext.AddSystems for ImporterForm; they have no plain close button of their own.
    /// </summary>
    internal static class PluginConstants
    {
        public const ToolbarCloseButtons DefaultNoCloseButtons = ToolbarCloseButtons.AddReplaceSystems;
    }
}
