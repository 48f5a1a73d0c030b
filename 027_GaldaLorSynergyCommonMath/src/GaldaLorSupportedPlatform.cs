/*
 * Builds the lists of platform models, bound platform and OS rows, and OS releases that the rest
 * of the code may offer. A static constructor filters the platform models once, by name, into a
 * shared collection. Each other getter starts from that collection and narrows it further:
 * dropping models past end of availability, keeping HA or stand-alone models, and dropping
 * MetroCluster models. These getters return new collections. The release helpers keep GA releases,
 * plus RC releases whose GA version has no row yet. FindLargestBoundPlatformOS picks one reference
 * row by raw capacity.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.CommonMath
{
    public static class GaldaLorSupportedPlatform
    {
        /// <summary>
        /// Filled once in the static constructor. It includes models past end of availability,
        /// because the one-argument IsPlatformAvailable skips that check.
        /// </summary>
        static ObservableCollection<PlatformModelRow> supportedPlatforms;

        /// <summary>
        /// This runs on first use of the class, so the data manager must be loadable at that point.
        /// Distinct removes repeated rows before the collection is built.
        /// </summary>
        static GaldaLorSupportedPlatform ()
        {
            var platforms = LazyDataManagerLoader.DataManager.PlatformModel
                .Where(bp => IsPlatformAvailable(bp)).Distinct();
            supportedPlatforms = new ObservableCollection<PlatformModelRow>(platforms);
        }
        private static ObservableCollection<PlatformModelRow> GetGaldaLorSupportPlatform(bool isClustered)
        {
            var platform = GetGaldaLorSupportPlatform().ToList().Where(bp => bp.IsClustered() == isClustered);
            return new ObservableCollection<PlatformModelRow>(platform);
        }

        /// <summary>
        /// Hands back the shared cached instance rather than a copy, so any change a caller makes
        /// to it is seen by every later caller.
        /// </summary>
        public static ObservableCollection<PlatformModelRow> GetGaldaLorSupportPlatform()
        {
            return supportedPlatforms;
        }
        public static ObservableCollection<PlatformModelRow> GetGaldaLorSupportPlatformExcludingEOASystems()
        {
            // Passing false adds the end-of-availability check on top of the name rule.
            var platform = supportedPlatforms.Where(bp => IsPlatformAvailable(bp,false));
            return new ObservableCollection<PlatformModelRow>(platform);
        }

        public static ObservableCollection<PlatformModelRow> GetGaldaLorSupportPlatformExcludingEOASystems(bool isClustered)
        {
            var platform = GetGaldaLorSupportPlatformExcludingEOASystems().ToList().Where(bp => bp.IsClustered() == isClustered);
            return new ObservableCollection<PlatformModelRow>(platform);
        }
        public static ObservableCollection<PlatformModelRow> GetGaldaLorSupportPlatformExcludingMetroClusterAndEOASystems()
        {
            var platform = GetGaldaLorSupportPlatformExcludingEOASystems().ToList().Where(bp => !bp.IsMetroCluster());
            return new ObservableCollection<PlatformModelRow>(platform);
        }

        public static ObservableCollection<PlatformModelRow> GetGaldaLorSupportPlatformExcludingMetroClusterAndEOASystems(bool isClustered)
        {
            var platform = GetGaldaLorSupportPlatformExcludingMetroClusterAndEOASystems().ToList().Where(bp => bp.IsClustered() == isClustered);
            return new ObservableCollection<PlatformModelRow>(platform);
        }

        public static ObservableCollection<PlatformModelRow> GetSupportedHASystems()
        {
            return GetGaldaLorSupportPlatform(true);
        }

        public static ObservableCollection<PlatformModelRow> GetSupportedHASystemsExcludingEOASystems()
        {
            return GetGaldaLorSupportPlatformExcludingEOASystems(true);
        }

        public static ObservableCollection<PlatformModelRow> GetSupportedStandAloneSystems()
        {
            return GetGaldaLorSupportPlatform(false);
        }

        public static ObservableCollection<PlatformModelRow> GetSupportedStandAloneSystemsExcludingEOASystems()
        {
            return GetGaldaLorSupportPlatformExcludingEOASystems(false);
        }

        public static ObservableCollection<PlatformModelRow> GetSupportedHASystemsExcludingMetroClusterAndEOASystems()
        {
            return GetGaldaLorSupportPlatformExcludingMetroClusterAndEOASystems(true);
        }
        public static ObservableCollection<PlatformModelRow> GetSupportedStandAloneSystemsExcludingMetroClusterAndEOASystems()
        {
            return GetGaldaLorSupportPlatformExcludingMetroClusterAndEOASystems(false);
        }

        /// <summary>
        /// Applies only the name rule; end of availability is not considered.
        /// </summary>
        public static  bool IsPlatformAvailable(PlatformModelRow platformModelRow)
        {
            return IsPlatformAvailable(platformModelRow, true);
        }

        public static bool IsPlatformAvailable(PlatformModelRow platformModelRow, bool considerEOASystem)
        {
            string name = platformModelRow.Name;
            // A model qualifies when its name starts with FAS, or starts with V but not VTL. A
            // model named VTL-anything is therefore rejected.
            bool notEolvSeries = (name.StartsWith("FAS") || (name.StartsWith("V") && !name.StartsWith("VTL")));
            if (considerEOASystem) return notEolvSeries;
            if (platformModelRow.IsPastKnownEndOfAvailability()) return false;
            return notEolvSeries;
        }

        /// <summary>
        /// Keeps rows whose ONTAP version passes the support coverage limiter and whose release is
        /// GA or an RC with no matching GA. When includeUnReleasedVersion is false, it also drops
        /// rows with a release date after today.
        /// </summary>
        public static  ObservableCollection<BoundPlatformOSRow> GetBoundedPlatformOSRows(PlatformModelRow systemModel,bool includeUnReleasedVersion=true)
        {
            var bpRows = systemModel.GetBoundPlatformOSRows()
                .Where(bp => OntapVersionSupportCoverageLimiter.IsSupportedForAdjustingExistingSystems(bp.OperatingSystemReleaseRow.GetParsedOntapVersion()) 
                         && bp.OperatingSystemReleaseRow.IsGAReleaseOrNewRCRelease(includeUnReleasedVersion));
            return includeUnReleasedVersion
                ? new ObservableCollection<BoundPlatformOSRow>(bpRows)
                : new ObservableCollection<BoundPlatformOSRow>(bpRows.Where(bp => bp.OperatingSystemReleaseRow.ReleaseDate <= DateTime.Today));

        }

        public static PlatformModelRow GetLastestFASSystemExcludingEOASystem()
        {
            // Latest here means the highest name in descending string order, so FAS9000 comes
            // before FAS8700. First throws if no FAS model remains.
            return GetGaldaLorSupportPlatformExcludingEOASystems()
                    .Where(p => p.Name.StartsWith("FAS"))
                    .OrderByDescending(p => p.Name)
                    .First();
        }

        public static PlatformModelRow GetLastestFASSystemExcludingMetroClusterAndEOASystem()
        {
            return GetGaldaLorSupportPlatformExcludingMetroClusterAndEOASystems()
                    .Where(p => p.Name.StartsWith("FAS"))
                    .OrderByDescending(p => p.Name)
                    .First();
        }

        /// <summary>
        /// Unlike the other getters, this one reads the data manager directly. It does not apply
        /// the name or end-of-availability rules.
        /// </summary>
        private static ObservableCollection<PlatformModelRow> GetGaldaLorSupportedESeriesPlatform()
        {
            var platform = LazyDataManagerLoader.DataManager.PlatformModel.Distinct().Where(bp => bp.IsESeries());
            return new ObservableCollection<PlatformModelRow>(platform);
        }

        public static ObservableCollection<PlatformModelRow> GetSupportedESeriesSystems()
        {
            return GetGaldaLorSupportedESeriesPlatform();
        }
        
        /// <summary>
        /// A null status counts as GA. Any status other than RC is kept, and an RC is kept only
        /// while its GA counterpart is absent.
        /// </summary>
        public static bool IsGAReleaseOrNewRCRelease(this OperatingSystemReleaseRow release,bool includeUnReleasedVersion)
        {
            // GA release or RC release whose matched GA has not been release yet
            return release.IsOSReleaseStatusNull() 
                || release.OSReleaseStatus != "RC" 
                || (release.OSReleaseStatus == "RC" && !release.IsMatchedGAReleaseAvailable(includeUnReleasedVersion));
        }

        
        private static bool IsMatchedGAReleaseAvailable(this OperatingSystemReleaseRow releaseCandidate,bool includeNotReleasedVersion)
        {
            if (releaseCandidate.IsOSReleaseStatusNull() || !releaseCandidate.OSReleaseStatus.Equals("RC"))
                return true;

            // The GA version is everything before the first "rc". For example, "9.8rc1" gives
            // "9.8", which is then looked up as an exact version number. An RC whose version
            // string has no "rc" is treated as having no GA, so IsGAReleaseOrNewRCRelease keeps
            // it.
            int rcPoint = releaseCandidate.OntapVersionNumber.IndexOf("rc");
            if (rcPoint <= -1)
                return false;
            string release = releaseCandidate.OntapVersionNumber.Substring(0, rcPoint);
            
            IEnumerable<OperatingSystemReleaseRow> gaReleases = LazyDataManagerLoader.DataManager.OperatingSystemRelease.Where(os => os.OntapVersionNumber == release);
            // When unreleased versions are excluded, a GA row dated after today does not count, so
            // its RC stays visible until that date.
            if(!includeNotReleasedVersion)
                gaReleases = gaReleases.Where(bp => bp.ReleaseDate <= DateTime.Today);
            if (gaReleases.Any())
                return true;

            return false;
        }
        
        public static BoundPlatformOSRow FindLargestBoundPlatformOS(bool cmode)
        {
            // Calls IsPlatformAvailable with false, so models past end of availability are
            // excluded.
            Func<BoundPlatformOSRow,bool> isEOLvSystem = (bp) => GaldaLorSupportedPlatform.IsPlatformAvailable(bp.PlatformModelRow,false);

            // Keeps non-MetroCluster FAS rows in the requested cluster mode with GA status. It
            // sorts by raw capacity, then by version string, and takes the last one: the largest
            // capacity, with ties going to the highest version string. Last throws if nothing
            // matches.
            return LazyDataManagerLoader.DataManager.BoundPlatformOS
                .Where(bp => isEOLvSystem(bp) 
                                && bp.PlatformModel.StartsWith("FAS") 
                                && !bp.PlatformModelRow.IsMetroCluster() // lock out MCC systems for now
                                && (bp.IsClusteredOntap()==cmode)
                                && !bp.OperatingSystemReleaseRow.IsOSReleaseStatusNull() && bp.OperatingSystemReleaseRow.OSReleaseStatus.Equals("GA") )
                .OrderBy(bp => bp.MaxRawCapacity_GB)
                .ThenBy(bp => bp.OperatingSystemReleaseRow.OntapVersionNumber)
                .Last();
        }
        
        
    }

}
