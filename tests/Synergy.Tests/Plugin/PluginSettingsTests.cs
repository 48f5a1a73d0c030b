/*
 * Checks that PluginSettingsFactory gives each plug-in name its own section of PluginSettings.xml.
 * Values written through one factory's settings land in the file straight away: a SettingsFile
 * opened on the file sees them, and a second factory reads them back. Missing keys fall back to
 * the default given by the caller.
 */
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.Plugin.Interfaces;
using Xunit;

namespace GaldaLor.Synergy.Tests.Plugin
{
    /// <summary>PluginSettings.xml: each plug-in reads and writes its own section of one file.</summary>
    public class PluginSettingsTests
    {
        [Fact]
        public void SettingsAreKeptPerPluginInPluginSettingsXml()
        {
            string pluginA = "Tests.PluginA";
            string pluginB = "Tests.PluginB";
            // Initialize is reached through the launch interface, which is how the program starts
            // the factory, before any settings are asked for.
            var factory = new PluginSettingsFactory();
            ((INeedInitializationAtLaunch)factory).Initialize();

            IMaintainPluginSettings a = factory.GetSettingsForPlugin(pluginA);
            a.SetValue("name", "alpha");
            a.SetIntValue("count", 7);
            a.SetBooleanValue("on", true);
            factory.GetSettingsForPlugin(pluginB).SetValue("name", "beta");

            // The plug-in name is the section and the key is the entry, so both plug-ins can use
            // the key name without clashing.
            var file = new SettingsFile("PluginSettings.xml", false);
            Assert.Equal("alpha", file.GetValue(pluginA, "name"));
            Assert.Equal("beta", file.GetValue(pluginB, "name"));

            // A new factory holds no state from the first one, so these values can only come from
            // the file.
            IMaintainPluginSettings reread = new PluginSettingsFactory().GetSettingsForPlugin(pluginA);
            Assert.Equal(7, reread.GetIntValue("count", 0));
            Assert.True(reread.GetBooleanValue("on", false));
            Assert.Equal("none", reread.GetValue("missing", "none"));
            Assert.Equal(3, reread.GetIntValue("missing", 3));
        }
    }
}
