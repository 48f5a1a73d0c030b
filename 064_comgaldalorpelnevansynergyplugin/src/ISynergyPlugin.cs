using System;

namespace com.galdalor.pelnevan.synergy.pluginAPI
{
    /// <summary>
    /// What the MyPortfolio nodes read from an old-style plug-in: its id, name and version.
    /// </summary>
    public interface ISynergyPlugin
    {
        string getPluginId();

        string getPluginName();

        Version getPluginVersion();
    }
}
