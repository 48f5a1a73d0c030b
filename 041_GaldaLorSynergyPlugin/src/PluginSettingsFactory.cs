/*
 * Exported both as the plugin settings provider and as a launch-time initializer. Initialize opens
 * one SettingsFile named PluginSettings.xml the first time it runs. GetSettingsForPlugin also
 * calls Initialize, so settings work even if launch initialization has not happened yet. Each
 * plugin gets a PluginSettings view that passes the plugin's identifier with every read and write.
 * All plugins therefore share one file but keep separate values.
 */
using System.ComponentModel.Composition;

using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Plugin.Interfaces;

namespace GaldaLor.Synergy.Plugin
{
    [Export(typeof(IMaintainAllPluginSettings))]
    [Export(typeof(INeedInitializationAtLaunch))]
    public class PluginSettingsFactory : IMaintainAllPluginSettings, INeedInitializationAtLaunch
    {
        private const string PluginSettingsFilename = "PluginSettings.xml";

        private SettingsFile settingsFile;

        void INeedInitializationAtLaunch.Initialize()
        {
            // Because of the null check, repeated calls reuse the same file object instead of
            // opening a new one.
            if (settingsFile == null)
            {
                settingsFile = new SettingsFile(PluginSettingsFilename, true);
            }
        }

        public override string ToString()
        {
            return "Plugin settings file";
        }

        public IMaintainPluginSettings GetSettingsForPlugin(string pluginIdentifier)
        {
            ((INeedInitializationAtLaunch) this).Initialize();
            // Each call makes a new lightweight view, and nothing is cached per plugin.
            return new PluginSettings(settingsFile, pluginIdentifier);
        }

        /// <summary>
        /// Views made for the same identifier share the same file object, and therefore the same
        /// stored values.
        /// </summary>
        public class PluginSettings : IMaintainPluginSettings
        {
            readonly SettingsFile settingsFile;
            readonly string pluginIdentifier;


            public PluginSettings(SettingsFile settingsFile, string pluginIdentifier)
            {
                this.settingsFile = settingsFile;
                this.pluginIdentifier = pluginIdentifier;
            }

            public string GetValue(string key, string defaultValue = null)
            {
                return settingsFile.GetValue(pluginIdentifier, key, defaultValue);
            }

            public int GetIntValue(string key, int defaultValue)
            {
                return settingsFile.GetIntValue(pluginIdentifier, key, defaultValue);
            }

            public bool GetBooleanValue(string key, bool defaultValue)
            {
                return settingsFile.GetBooleanValue(pluginIdentifier, key, defaultValue);
            }

            public void SetValue(string key, string value)
            {
                settingsFile.SetValue(pluginIdentifier, key, value);
            }

            public void SetIntValue(string key, int value)
            {
                settingsFile.SetIntValue(pluginIdentifier, key, value);
            }

            public void SetBooleanValue(string key, bool value)
            {
                settingsFile.SetBooleanValue(pluginIdentifier, key, value);
            }
        }
    }
}
