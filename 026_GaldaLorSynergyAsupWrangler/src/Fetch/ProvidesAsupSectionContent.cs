using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.Asup.Fetch
{
    /// <summary>
    /// One ASUP's sections from one source. Keys names the sections the source holds; reading a
    /// section through the indexer fetches it once and keeps it, and CachedKeys names the
    /// sections read so far (the ones handed to the parser).
    /// </summary>
    public abstract class ProvidesAsupSectionContent
    {
        private readonly Dictionary<string, string> cache = new Dictionary<string, string>();

        public AsupMetaData AsupMetaData { get; protected set; }

        public abstract IEnumerable<string> Keys { get; }

        public IEnumerable<string> CachedKeys
        {
            get { return cache.Keys.ToList(); }
        }

        public string this[string section]
        {
            get
            {
                string content;
                if (!cache.TryGetValue(section, out content))
                {
                    content = FetchSection(section);
                    cache[section] = content;
                }
                return content;
            }
        }

        protected abstract string FetchSection(string section);
    }
}
