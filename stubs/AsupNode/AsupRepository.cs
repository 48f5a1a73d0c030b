// Stand-in for the ASUP repository behind the REST server: every sub-folder of the root folder is
// one ASUP, named by the folder, with one file a section (the section is the file name without its
// last extension: SYSCONFIG-A.txt is SYSCONFIG-A, VOLUME.XML.txt is VOLUME.XML). The system's
// identity comes from its asup_info section (key:value lines), or from SYSCONFIG-A when there is
// none; asup_subject and asup_gen_date in asup_info, else the folder name and its time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace AsupNode
{
    public class StoredAsup
    {
        public string AsupId;
        public string Folder;
        public Dictionary<string, string> Info = new Dictionary<string, string>();
        public DateTime GenerationDate;

        public string this[string key]
        {
            get { string value; return Info.TryGetValue(key, out value) ? value : string.Empty; }
        }

        public Dictionary<string, string> ReadSections()
        {
            var sections = new Dictionary<string, string>();
            foreach (var file in Directory.GetFiles(Folder).OrderBy(f => f, StringComparer.Ordinal))
                sections[AsupRepository.SectionName(file)] = File.ReadAllText(file);
            return sections;
        }
    }

    public class AsupRepository
    {
        private static readonly Regex systemIdLine = new Regex(@"System\s+ID:\s*(?<id>\d+)\s*\((?<host>[^)]+)\)(;\s*partner\s+ID:\s*(?<pid>\d+)\s*\((?<phost>[^)]+)\))?");
        private static readonly Regex serialLine = new Regex(@"System\s+Serial\s+Number:\s*(?<sn>\S+)");
        private static readonly Regex modelLine = new Regex(@"Model\s+Name:\s*(?<model>\S+)");
        private static readonly Regex releaseLine = new Regex(@"Release\s+(?<version>\S+?):?\s");

        private readonly string root;

        public AsupRepository(string root)
        {
            this.root = Path.GetFullPath(root);
        }

        public static string SectionName(string file)
        {
            var name = Path.GetFileName(file);
            int dot = name.LastIndexOf('.');
            return dot >= 0 ? name.Substring(0, dot) : name;
        }

        public IEnumerable<StoredAsup> Asups()
        {
            if (!Directory.Exists(root))
                yield break;
            foreach (var folder in Directory.GetDirectories(root).OrderBy(f => f, StringComparer.Ordinal))
                yield return Read(folder);
        }

        public StoredAsup Find(string asupId)
        {
            return Asups().FirstOrDefault(a => a.AsupId == asupId);
        }

        private static StoredAsup Read(string folder)
        {
            var asup = new StoredAsup { AsupId = Path.GetFileName(folder), Folder = folder };
            var files = Directory.GetFiles(folder);
            var infoFile = files.FirstOrDefault(f => SectionName(f) == "asup_info");
            var sysconfigFile = files.FirstOrDefault(f => SectionName(f) == "SYSCONFIG-A");
            if (infoFile != null)
            {
                foreach (var line in File.ReadAllLines(infoFile))
                {
                    int colon = line.IndexOf(':');
                    if (colon > 0)
                        asup.Info[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                }
            }
            else if (sysconfigFile != null)
            {
                var text = File.ReadAllText(sysconfigFile);
                var id = systemIdLine.Match(text);
                if (id.Success)
                {
                    asup.Info["system_id"] = id.Groups["id"].Value;
                    asup.Info["hostname"] = id.Groups["host"].Value;
                    if (id.Groups["pid"].Success)
                    {
                        asup.Info["p0_system_id"] = id.Groups["pid"].Value;
                        asup.Info["p0_hostname"] = id.Groups["phost"].Value;
                    }
                }
                var serial = serialLine.Match(text);
                if (serial.Success) asup.Info["sys_serialno"] = serial.Groups["sn"].Value;
                var model = modelLine.Match(text);
                if (model.Success) asup.Info["sys_model"] = model.Groups["model"].Value;
                var release = releaseLine.Match(text);
                if (release.Success) asup.Info["sys_version"] = release.Groups["version"].Value;
            }

            DateTime date;
            asup.GenerationDate = DateTime.TryParse(asup["asup_gen_date"], CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out date)
                ? date
                : Directory.GetLastWriteTime(folder);
            if (asup["asup_subject"].Length == 0)
                asup.Info["asup_subject"] = asup.AsupId;
            return asup;
        }
    }
}
