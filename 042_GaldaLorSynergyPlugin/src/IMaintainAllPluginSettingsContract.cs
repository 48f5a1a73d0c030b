/*
 * Stub settings lookup whose GetSettingsForPlugin returns null for every plugin identifier.
 */
namespace GaldaLor.Synergy.Plugin
{
    public abstract class IMaintainAllPluginSettingsContract : IMaintainAllPluginSettings
    {
        public IMaintainPluginSettings GetSettingsForPlugin(string pluginidentifier)
        {
            return null;
        }
    }
}
