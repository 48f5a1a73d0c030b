using GaldaLor.Synergy.Plugin.Interfaces;

namespace GaldaLor.Synergy.Plugin
{
    public class PluginCategory : IPluginCategory
    {
        public string ID { get; set; }

        public string Name { get; set; }

        public string Group { get; set; }

        public PluginCategory(string id, string name, string group)
        {
            ID = id;
            Name = name;
            Group = group;
        }

        /// <summary>
        /// Equality and the hash code both use ID only, so two categories with
        /// the same ID and different names are equal and hash alike.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as PluginCategory);
        }

        public bool Equals(PluginCategory pluginCategory)
        {
            if (pluginCategory == null)
                return false;
            // ID must not be null here, or CompareTo throws.
            return this.ID.CompareTo(pluginCategory.ID) == 0;
        }

        public override int GetHashCode()
        {
            string metrics = ID ?? string.Empty;
            return metrics.GetHashCode();
        }
    }
}
