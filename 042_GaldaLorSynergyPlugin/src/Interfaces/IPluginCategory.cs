namespace GaldaLor.Synergy.Plugin.Interfaces
{
    /// <summary>
    /// Interface that defines what a plugin category must look like.
    /// </summary>
    public interface IPluginCategory
    {
        /// <summary>
        /// This is the unique identifier for this category.
        /// </summary>
        string ID { get; set; }

        /// <summary>
        /// User name for the category.
        /// </summary>
        string Name { get; set; }
        
        /// <summary>
        /// If the there are more categories than available plugins and a Group name is provided,
        /// categories will be displayed only if they are all of the same group.
        ///
        /// Grouping used to be implemented, but is no longer used.
        /// </summary>
        string Group { get; set; }
     }
}
