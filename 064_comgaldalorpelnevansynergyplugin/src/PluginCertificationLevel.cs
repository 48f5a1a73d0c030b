namespace com.galdalor.pelnevan.synergy.pluginAPI
{
    /// <summary>
    /// Certification badge of a plug-in, lowest first.
    /// </summary>
    public enum PluginCertificationLevel
    {
        NONE,
        BRONZE,
        SILVER,
        GOLD
    }
}
