/*
 * Builds the section texts of a two-controller pair as a dictionary keyed by section name. The
 * dictionary can be wrapped in AsupContents or written out as one file per section. Filer01 and
 * Filer02 fill the same template with mirrored identities, so each names the other as its partner.
 * Each call builds a new dictionary, so a test can edit what it gets back without affecting other
 * tests. Tests find their edit points through exact substrings of these texts, such as
 * "sys_serialno:30010781\n" or "partner ID: ".
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GaldaLor.Synergy.Asup.Parsing;

namespace GaldaLor.Synergy.Tests.Asup
{
    /// <summary>
    /// Hand-made ASUP sections of an HA pair, filer01 (aggr0: vol0, vol1) and filer02 (aggr1:
    /// vol2), four disks each, in the layouts the regex comments of the parsers' Expressions show.
    /// </summary>
    public static class AsupSamples
    {
        public static Dictionary<string, string> Filer01()
        {
            // The AA prefix gives filer01's disks the serials AA3KS6BN0 to AA3KS6BN3 on channel
            // 0a.
            return Filer("filer01", "0118059971", "filer02", "0118059813", "30010781", "0a", "aggr0", new[] { "vol0", "vol1" }, "AA");
        }

        public static Dictionary<string, string> Filer02()
        {
            // The system ID and partner ID are swapped compared with Filer01. Channel 0b and the
            // BB prefix keep filer02's devices and serials apart from filer01's.
            return Filer("filer02", "0118059813", "filer01", "0118059971", "30010782", "0b", "aggr1", new[] { "vol2" }, "BB");
        }

        private static Dictionary<string, string> Filer(string host, string id, string partner, string partnerId, string serial,
                                                       string channel, string aggr, string[] volumes, string diskPrefix)
        {
            // The device number is 16 plus the bay, so bay 0 is 0a.16 and bay 3 is 0a.19.
            var bays = Enumerable.Range(0, 4).ToArray();
            var disks = bays.Select(b => diskPrefix + "3KS6BN" + b).ToArray();
            // roles is indexed by bay for the first three bays only. Bay 3 is the spare, written
            // separately below with its device ".19" and bay 3 hard-coded to match.
            var roles = new[] { "dparity", "parity", "data" };
            // Every line ends in "\n". The Replace calls in the tests and the parsers' line-based
            // layouts both rely on this.
            return new Dictionary<string, string>
            {
                { "asup_info", "system_id:" + id + "\nsys_model:FAS3240\nhostname:" + host + "\nsys_version:8.1.2\n" +
                               "sys_version_type:7-Mode\nsys_serialno:" + serial + "\np0_system_id:" + partnerId + "\np0_hostname:" + partner + "\n" },
                { "SYSCONFIG-A",
                    "\tGaldaLor Release 8.1.2 7-Mode: Tue Oct 30 19:56:51 PDT 2012\n" +
                    "\tSystem ID: " + id + " (" + host + "); partner ID: " + partnerId + " (" + partner + ")\n" +
                    "\tSystem Serial Number: " + serial + " (" + host + ")\n" +
                    "\tModel Name:         FAS3240\n" +
                    "\tslot 0: FC Host Adapter " + channel + "\n" +
                    string.Concat(bays.Select(b => "\t\t" + (16 + b) + "  : GALDALOR   X278_HVIPC146F15 NA02 136.0GB 520B/sect (" + disks[b] + ")\n")) +
                    "\t\tShelf 1: ESH4  Firmware rev. ESH A: 14  ESH B: 14\n" },
                { "SYSCONFIG-D",
                    "Device          HA    SHELF BAY CHAN    Disk Vital Product Information\n" +
                    "----------      --------------- -----   ------------------------------\n" +
                    string.Concat(bays.Select(b => channel + "." + (16 + b) + "           " + channel + "    1   " + b + "     FC:A    " + disks[b] + "\n")) },
                { "AGGR-STATUS-V",
                    "           Aggr State           Status            Options\n" +
                    "          " + aggr + " online          raid_dp, aggr     root, nosnap=off, raidtype=raid_dp\n" +
                    "                                64-bit            raidsize=16\n" +
                    "                Volumes: " + string.Join(", ", volumes) + "\n" +
                    "\n" +
                    "                Plex /" + aggr + "/plex0: online, normal, active\n" +
                    "                    RAID group /" + aggr + "/plex0/rg0: normal, block checksums\n" },
                { "SYSCONFIG-R",
                    "Aggregate " + aggr + " (online, raid_dp) (block checksums)\n" +
                    "  Plex /" + aggr + "/plex0 (online, normal, active)\n" +
                    "    RAID group /" + aggr + "/plex0/rg0 (normal)\n" +
                    "\n" +
                    "      RAID Disk\tDevice\tHA  SHELF BAY CHAN Pool Type  RPM  Used (MB/blks)    Phys (MB/blks)\n" +
                    string.Concat(bays.Take(3).Select(b => "      " + roles[b] + "  \t" + channel + "." + (16 + b) + "\t" + channel + "    1   " + b + "   FC:A   -  FCAL 15000 136000/278528000  137104/280790184\n")) +
                    "\n" +
                    "Spare disks\n" +
                    "spare   \t" + channel + ".19\t" + channel + "    1   3   FC:A   -  FCAL 15000 136000/278528000  137104/280790184\n" },
            };
        }

        /// <summary>
        /// The id becomes the AsupContents identifier. Each section is stored under its own key, so
        /// the section names reach the parser unchanged.
        /// </summary>
        public static AsupContents Contents(string id, Dictionary<string, string> sections)
        {
            var contents = new AsupContents(id);
            foreach (var section in sections)
                contents.SectionContents[section.Key] = section.Value;
            return contents;
        }

        /// <summary>Writes the sections as one file each ("SECTION.txt") into a new folder.</summary>
        public static string WriteFolder(string folder, Dictionary<string, string> sections)
        {
            // CreateDirectory does nothing if the folder already exists, and WriteAllText
            // overwrites existing files. The folder is returned so callers can keep it as a
            // provider path.
            Directory.CreateDirectory(folder);
            foreach (var section in sections)
                File.WriteAllText(Path.Combine(folder, section.Key + ".txt"), section.Value);
            return folder;
        }
    }
}
