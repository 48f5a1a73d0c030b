/*
 * Records the current SynergySettings value of each "Section/key" name when it is created and
 * writes those values back on Restore. Reads pass null as the default, so a key that had no value
 * is written back as null.
 */
using System.Collections.Generic;
using GaldaLor.Synergy.Common;

namespace GaldaLor.Synergy.Tests.Common
{
    /// <summary>Keeps "Section/key" values of SynergySettings so a test can put them back.</summary>
    public class SettingsSnapshot
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public SettingsSnapshot(params string[] keys)
        {
            foreach (string key in keys)
            {
                string[] parts = key.Split('/');
                // Only parts[0] and parts[1] are used, so each name needs a slash between section
                // and key, and anything after a second slash is ignored.
                values[key] = SynergySettings.Instance.GetValue(parts[0], parts[1], null);
            }
        }

        public void Restore()
        {
            foreach (var pair in values)
            {
                string[] parts = pair.Key.Split('/');
                SynergySettings.Instance.SetValue(parts[0], parts[1], pair.Value);
            }
        }
    }
}
