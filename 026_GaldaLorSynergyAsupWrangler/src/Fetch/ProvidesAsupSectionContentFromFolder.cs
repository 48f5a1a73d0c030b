using System.Collections.Generic;
using System.IO;
using System.Linq;
using GaldaLor.Synergy.Asup.Wrangler;

namespace GaldaLor.Synergy.Asup.Fetch
{
    /// <summary>
    /// Sections read from one folder of ASUP section files, one file a section, through
    /// AsupFileImporter (which also builds asup_info from SYSCONFIG-A when the folder has none).
    /// </summary>
    public class ProvidesAsupSectionContentFromFolder : ProvidesAsupSectionContent
    {
        private readonly AsupSearchResults.FoundAsupRow asup;

        public ProvidesAsupSectionContentFromFolder(string folderPath)
        {
            asup = new AsupFileImporter().CreateSearchResultsFromFolder(folderPath).FoundAsup[0];
            AsupMetaData = new AsupMetaData
            {
                Identifier = folderPath,
                ShortIdentifier = Path.GetFileName(folderPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)),
                Comment = folderPath,
                GenerationDate = asup.Date
            };
        }

        public override IEnumerable<string> Keys
        {
            get { return asup.GetAsupSectionRows().Select(s => s.Section).ToList(); }
        }

        protected override string FetchSection(string section)
        {
            return asup[section];
        }
    }
}
