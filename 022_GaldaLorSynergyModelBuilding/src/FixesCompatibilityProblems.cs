/*
 * Gives a storage system a bound platform when it has none. It finds the platform model that fits
 * the system's imported model and configuration, then the OS version row closest to the imported
 * OS version. An exact version key wins. Otherwise the wanted version's parts are lowered one step
 * at a time by recursion until a key exists or the parts run out, and the adjustment is recorded
 * as a warning. FixEverything sets the storage system that every other method reads, so it must
 * run before them.
 */
using DataManager = GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.Model.Building
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using GaldaLor.Synergy.CommonMath;
    using GaldaLor.Synergy.Data;
    using GaldaLor.Synergy.Model.Things;

    public class FixesCompatibilityProblems
    {
        public void FixEverything(StorageSystem storageSystem)
        {
            this.dataManager    = LazyDataManagerLoader.DataManager;
            this.storageSystem  = storageSystem;

            AssignBoundPlatformIfNull();
        }

        private void AssignBoundPlatformIfNull()
        {
            if (storageSystem.BoundPlatformIfKnown == null)
            {
                var platformOS = GetDMBoundPlatformOS();
                // Assigned even when null, so with no match the system stays unbound and its
                // imported OS version is left unchanged.
                this.storageSystem.BoundPlatformIfKnown = platformOS;

                if (platformOS != null)
                {
                    storageSystem.ImportedOperatingSystemVersion = platformOS.Version;
                }
            }
        }

        public IEnumerable<string> WarningMessages()
        {
            return messages.AsEnumerable();
        }

        private DataManager.BoundPlatformOSRow GetDMBoundPlatformOS()
        {
            var dmPlatformModel = LazyDataManagerLoader.DataManager.PlatformModel
                .FindModelConsideringWhetherSystemIsClustered(
                    storageSystem.ImportedModel,
                    storageSystem.Controllers.Count > 1,
                    storageSystem.HasIOExpansionModule,
                    storageSystem.IsFabricMetroCluster,
                    storageSystem.IsStrechMetroCluster
            );

            // No platform model, or one with no versions, means no binding.
            if (dmPlatformModel == null || dmPlatformModel.VersionedSelves.Count == 0)
                return null;

            var wantedVersion = this.storageSystem.ImportedOperatingSystemVersion;

            // Try 1 - return model with exact version
            if (dmPlatformModel.VersionedSelves.ContainsKey(wantedVersion))
            {
                return dmPlatformModel.VersionedSelves[wantedVersion];
            }

            // Try 2 - go for models with lower version
            return GeDMBoundPlatformOSByOtherVersion(
                wantedVersion,
                dmPlatformModel.VersionedSelves
            );
        }

        private DataManager.BoundPlatformOSRow GeDMBoundPlatformOSByOtherVersion(string wantedVersion,
                                                                            Dictionary<string, DataManager.BoundPlatformOSRow> versionSelves)
        {
            // The version's Epic, Major, Minor and Point are passed in that order and become the
            // first to fourth OntapVersion parts in GetModelByLowerVersion, so the key is rebuilt
            // in its original order.
            var ontapVersion = OntapVersion.FromVersionString(wantedVersion);

            int major       = ontapVersion.Epic;
            int minor       = ontapVersion.Major;
            int revision    = ontapVersion.Minor;
            int build       = ontapVersion.Point;

            // A version whose parts are all zero gets no fallback search.
            if (major == 0 && minor == 0 && revision == 0 && build == 0)
            {
                return null;
            }

            var newModel = FindDMBoundPlatformOSByLowerVersion(
                versionSelves,
                major,
                minor,
                revision,
                build
            );

            return newModel;
        }

        private DataManager.BoundPlatformOSRow FindDMBoundPlatformOSByLowerVersion(Dictionary<string, DataManager.BoundPlatformOSRow> versionSelves, int major, int minor, int build, int revision)
        {
            return GetModelByLowerVersion(versionSelves, major, minor, build, revision);
        }

        private DataManager.BoundPlatformOSRow GetModelByLowerVersion(Dictionary<string, DataManager.BoundPlatformOSRow> versionSelves, int major, int minor, int build, int revision)
        {
            // Stops the recursion once every lower part is spent (-1) and major is zero or below.
            if (major <= 0 && minor == -1 && build == -1 && revision == -1)
            {
                return null;
            }

            // Spent parts (-1) are written as 0 in the looked-up key.
            var version = new OntapVersion(major,
                                           minor    < 0 ? 0 : minor,
                                           build    < 0 ? 0 : build,
                                           revision < 0 ? 0 : revision,
                                           String.Empty);

            var newModel = GetModelByVersion(versionSelves, version.ToString());

            if (newModel == null)
            {
                // The last part is lowered first, down to -1, then the third, then the second, and
                // finally major is set to 0, which ends the search at the next call. Wanted
                // (9,1,0,2) tries the keys (9,1,0,2), (9,1,0,1), (9,1,0,0) three times, (9,0,0,0)
                // twice, and then gives up. Lowered parts never climb back, so (9,0,5,3) is never
                // tried.
                if (revision > -1)
                    revision--;
                else if (build > -1)
                    build--;
                else if (minor > -1)
                    minor--;
                else
                   major = 0;

                var messageCount = messages.Count;
                newModel = GetModelByLowerVersion(versionSelves, major, minor, build, revision);

                // The call that hits the key adds nothing; its direct caller sees an unchanged
                // count and warns, and callers further up see the count has grown. The message
                // shows the imported version before AssignBoundPlatformIfNull overwrites it.
                if (newModel != null && messages.Count == messageCount)
                {
                    // Only the deepest level of recursion that finds a match adds this message,
                    // so one adjustment adds a single warning.
                    messages.Add(
                        String.Format("Model {0} version is automatically adjusted"
                                      + " from {1} to {2}",
                                      storageSystem.ImportedModel,
                                      storageSystem.ImportedOperatingSystemVersion,
                                      newModel.Version)
                    );

                    return newModel;
                }
            }

            return newModel;
        }

        private DataManager.BoundPlatformOSRow GetModelByVersion(Dictionary<string, DataManager.BoundPlatformOSRow> versionSelves, string newVersion)
        {
            if (versionSelves.ContainsKey(newVersion))
                 return versionSelves[newVersion];
       
            return null;
        }

        #region Private fields

        DataManager dataManager;
        StorageSystem storageSystem;
        /// <summary>
        /// Never cleared, so one instance gathers warnings from every FixEverything call.
        /// </summary>
        List<string>  messages = new List<string>();

        #endregion
    }
}
