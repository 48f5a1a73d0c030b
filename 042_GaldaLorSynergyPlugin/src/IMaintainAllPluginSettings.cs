using System.Windows;

namespace GaldaLor.Synergy.Plugin
{
    /// <summary>
    /// Our settings objects are effectively Dictionary&lt;string, string&gt; since the persisted form
    /// is JSON serialized values of that type.
    ///
    /// The contents of the dictionary may be changed by deserialization,
    /// so e.g. don't hold onto references to the dictionary. Moreover, writes
    /// to the dictionary may not be reflected in the persisted form unless the
    /// IPluginContext.ReportPluginSavingState(true)
    /// method is called before very long.
    /// </summary>
    public interface IMaintainAllPluginSettings
    {
        /// <summary>
        /// Each plugin identifier maps to its own settings scope. What happens for an unknown
        /// identifier depends on the implementation.
        /// </summary>
        IMaintainPluginSettings GetSettingsForPlugin(string pluginIdentifier);
    }

    /// <summary>
    /// Getters take a default so callers get a value back even when the key is absent.
    /// </summary>
    public interface IMaintainPluginSettings
    {
        /// <summary>
        /// The default value is optional only on this string getter. The int and bool getters
        /// require one.
        /// </summary>
        string GetValue(string key, string defaultValue = null);

        int GetIntValue(string key, int defaultValue);

        bool GetBooleanValue(string key, bool defaultValue);

        void SetValue(string key, string value);

        void SetIntValue(string key, int value);

        void SetBooleanValue(string key, bool value);
    }
}
