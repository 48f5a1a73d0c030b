namespace com.galdalor.pelnevan.synergy.pluginAPI
{
    /// <summary>
    /// The group of command links a plug-in is listed under.
    /// </summary>
    public enum SynergyPluginCategory
    {
        BeforeUsingPelnevan
    }
}
