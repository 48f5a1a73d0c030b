/*
 * Downloads the whole ASUP on first need and keeps its sections in a dictionary. Keys and
 * FetchSection both read that dictionary, so a section it lacks yields null without another
 * request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport.Json;

namespace GaldaLor.Synergy.Asup.Fetch
{
    /// <summary>
    /// Sections of one ASUP held by the ASUP repository. The fetch URL (.../fetch/{asupId})
    /// answers { "{asupId}": { "SECTION": "text", ... } }; it is downloaded once, on the first
    /// look at the keys or a section.
    /// </summary>
    public class ProvidesAsupSectionContentFromRepository : ProvidesAsupSectionContent
    {
        private readonly string fetchUrl;
        private Dictionary<string, string> sections;

        public ProvidesAsupSectionContentFromRepository(string restClientUrlFormat, string subject, DateTime asupGenerationDate)
        {
            // The string is used as the fetch URL exactly as given.
            fetchUrl = restClientUrlFormat;
            // Replace the downloader before the first access to Keys or a section. After that, the
            // dictionary is already filled.
            StringDownloader = new BasicCachingStringDownloader();
            AsupMetaData = new AsupMetaData
            {
                Identifier = restClientUrlFormat,
                ShortIdentifier = AsupIdentifier,
                Comment = subject ?? string.Empty,
                GenerationDate = asupGenerationDate
            };
        }

        public IDownloadStrings StringDownloader { get; set; }

        private string AsupIdentifier
        {
            // Takes the text after the last slash, so ".../fetch/A1" gives "A1". A URL with no
            // slash gives the whole string.
            get { return fetchUrl.Substring(fetchUrl.LastIndexOf('/') + 1); }
        }

        public override IEnumerable<string> Keys
        {
            get { return Sections.Keys.ToList(); }
        }

        protected override string FetchSection(string section)
        {
            string content;
            return Sections.TryGetValue(section, out content) ? content : null;
        }

        private Dictionary<string, string> Sections
        {
            get
            {
                if (sections == null)
                {
                    var found = new Dictionary<string, string>();
                    // The cast throws if the top-level value is not a JSON object. A failed
                    // download or parse leaves the field null, so the next access tries again.
                    var json = (JsonObject)SimpleJson.DeserializeObject(StringDownloader.DownloadString(fetchUrl));
                    object asup;
                    // A missing ASUP key or a non-object value leaves the dictionary empty. Keys
                    // is then empty and every section reads null.
                    if (json.TryGetValue(AsupIdentifier, out asup) && asup is JsonObject)
                    {
                        foreach (var section in (JsonObject)asup)
                            found[section.Key] = section.Value == null ? null : section.Value.ToString();
                    }
                    sections = found;
                }
                return sections;
            }
        }
    }
}
