/*
 * Stub per-plugin settings store that keeps nothing: each getter returns the default it is given,
 * and each setter discards its value, so a write is never read back.
 */
namespace GaldaLor.Synergy.Plugin
{
    public abstract class IMaintainPluginSettingsContract : IMaintainPluginSettings
    {
        public string GetValue(string key, string defaultValue)
        {
            return defaultValue;
        }

        public int GetIntValue(string key, int defaultValue)
        {
            return defaultValue;
        }

        public bool GetBooleanValue(string key, bool defaultValue)
        {
            return defaultValue;
        }

        /// <summary>
        /// The value is dropped, so a later GetValue for the same key still returns its default.
        /// </summary>
        public void SetValue(string key, string value)
        {
        }

        public void SetIntValue(string key, int value)
        {
        }

        public void SetBooleanValue(string key, bool value)
        {
        }
    }
}
