using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.Data
{
    /// <summary>
    /// Look-ups the callers use on DM's typed tables and rows beside the generated members.
    /// </summary>
    public partial class DM
    {
        public partial class PlatformModelDataTable
        {
            /// <summary>
            /// The platform model of the given name; an unknown name throws KeyNotFoundException.
            /// </summary>
            public PlatformModelRow this[string name]
            {
                get
                {
                    PlatformModelRow row = this.FirstOrDefault(p => p.Name == name);
                    if (row == null)
                    {
                        throw new KeyNotFoundException(string.Format("No platform model named {0}", name));
                    }
                    return row;
                }
            }

            /// <summary>
            /// The model of a platform (e.g. FAS3240 as an ASUP names it) whose configuration best
            /// matches the system: HA pair or single controller first, then fabric or stretch
            /// MetroCluster, then I/O expansion module. Null when no model carries that platform name.
            /// </summary>
            public PlatformModelRow FindModelConsideringWhetherSystemIsClustered(string platformName, bool isClustered, bool hasIOExpansionModule = false, bool isFabricMetroCluster = false, bool isStretchMetroCluster = false)
            {
                return this.Where(p => p.PlatformName == platformName || p.Name == platformName)
                    .OrderByDescending(p => (p.IsClustered() == isClustered ? 8 : 0)
                        + ((p.IsFabricMetroCluster == "yes") == isFabricMetroCluster ? 4 : 0)
                        + ((p.IsStretchMetroCluster == "yes") == isStretchMetroCluster ? 2 : 0)
                        + ((!p.IsHasIOExpansionModuleNull() && p.HasIOExpansionModule == "yes") == hasIOExpansionModule ? 1 : 0))
                    .FirstOrDefault();
            }
        }

        public partial class PlatformModelRow
        {
            /// <summary>
            /// This model's bindings to operating system releases, by binding version (e.g. "8.1.2 7-Mode").
            /// </summary>
            public Dictionary<string, BoundPlatformOSRow> VersionedSelves
            {
                get { return this.GetBoundPlatformOSRows().ToDictionary(b => b.Version); }
            }
        }

        public partial class BoundPlatformOSRow
        {
            private OperatingSystemReleaseRow cachedOperatingSystemRelease;

            public OperatingSystemReleaseRow CachedOperatingSystemRelease
            {
                get { return this.cachedOperatingSystemRelease ?? (this.cachedOperatingSystemRelease = this.OperatingSystemReleaseRow); }
            }
        }

        public partial class OperatingSystemReleaseDataTable
        {
            /// <summary>
            /// The release of the given version in the operating system family of the given name, or null.
            /// </summary>
            public OperatingSystemReleaseRow FindByFamilyAndVersion(string familyName, string version)
            {
                return this.FirstOrDefault(r => r.Version == version && r.OperatingSystemFamilyRow != null && r.OperatingSystemFamilyRow.Name == familyName);
            }
        }

        public partial class OperatingSystemReleaseRow
        {
            /// <summary>
            /// The platform bindings of this release, by platform model name.
            /// </summary>
            public Dictionary<string, BoundPlatformOSRow> Platforms
            {
                get { return this.GetBoundPlatformOSRows().ToDictionary(b => b.PlatformModelRow.Name); }
            }
        }
    }
}
