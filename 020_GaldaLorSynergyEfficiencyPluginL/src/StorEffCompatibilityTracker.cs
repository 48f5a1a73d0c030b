/*
 * Works out once, when the type is first used, which controller and OS-release pairings from the
 * shared data manager users may configure, and which shelf classes each pairing supports. The
 * static constructor filters bound platform rows by name prefix and derives each row's shelf
 * classes from the name prefixes of its bound shelves. It keeps the rows that pass the
 * availability and redundancy checks, then builds a newest-first release list and a per-platform
 * release map. The extension methods answer later queries from these caches; the lookups throw for
 * rows or platforms that were not kept, so callers should check IsSupportedByStorEff first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Data;
using DM = GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    public static class StorEffCompatibilityTracker
    {
        /// <summary>
        /// Static field initializers run before the static constructor body, so the data manager is
        /// already loaded when the loop reads it.
        /// </summary>
        private static DM dataManager = LazyDataManagerLoader.DataManager;
        /// <summary>
        /// Keys are the configurable bound rows; each value is the unmaterialized query from
        /// DeriveSupportedShelfClasses, so it re-reads the row's shelf bindings every time it is
        /// enumerated.
        /// </summary>
        private static Dictionary<DM.BoundPlatformOSRow, IEnumerable<ShelfClass>> cachedShelfClassCompatibility = new Dictionary<DM.BoundPlatformOSRow, IEnumerable<ShelfClass>>();
        private static Dictionary<DM.PlatformModelRow, IEnumerable<DM.OperatingSystemReleaseRow>> cachedPlatformToReleaseMap;
        
        static StorEffCompatibilityTracker()
        {
            // iterate through all bound platforms
            foreach (DM.BoundPlatformOSRow boundPlatform in dataManager.BoundPlatformOS)
            {
                if (!boundPlatform.PlatformModelRow.Name.StartsWith("FAS") && !boundPlatform.PlatformModelRow.Name.StartsWith("V")) // Skip non-storage platforms
                    continue;

                IEnumerable<ShelfClass> shelfClassCompatibility = DeriveSupportedShelfClasses(boundPlatform);

                if (WeWantToLetUsersConfigureThisSystem(boundPlatform, shelfClassCompatibility))
                {
                    // cache it!
                    cachedShelfClassCompatibility[boundPlatform] = shelfClassCompatibility; 
                }
            }

            // compile releases
            SupportedReleases = SupportedBoundPlatforms.Select(bp => bp.OperatingSystemReleaseRow).OrderBy(r => r.Version).Distinct().Reverse();

            // compile platforms
            var supportedReleases = SupportedReleases;
            // Distinct platforms across all kept rows; each gets an entry below, so
            // GetSupportedReleases works for exactly these platforms.
            var supportedPlatforms = SupportedBoundPlatforms.Select(bp => bp.PlatformModelRow).Distinct();
            cachedPlatformToReleaseMap = new Dictionary<DM.PlatformModelRow, IEnumerable<DM.OperatingSystemReleaseRow>>();
            foreach (var platform in supportedPlatforms)
            {
                // Keeps the release of each of the platform's own bound rows that was kept, newest
                // first, so every listed release has a row that reports IsSupportedByStorEff as true.
                cachedPlatformToReleaseMap[platform] = platform.GetBoundPlatformOSRows().Where(bp => cachedShelfClassCompatibility.ContainsKey(bp)).Select(bp => bp.OperatingSystemReleaseRow).OrderBy(os=>os.Version).Reverse();
            }
    

        }

        /// <summary>
        /// A list of bound platforms that are supported by the plugin, regardless of the actual platform choice (that can only be one of these bound platforms).
        /// </summary>
        public static IEnumerable<DM.BoundPlatformOSRow> SupportedBoundPlatforms
        {
            // Returns a live view of the dictionary's keys; their order follows the dictionary,
            // not version or name.
            get { return cachedShelfClassCompatibility.Keys; }
        }

        /// <summary>
        /// A list of releases supported by the plugin, regardless of the actual release choice (that can only be one of these bound platforms).
        /// </summary>
        public static IEnumerable<DM.OperatingSystemReleaseRow> SupportedReleases
        {
            // Set once in the static constructor to the kept rows' releases, ordered by version
            // and then reversed so the highest version comes first.
            get;
            private set;
        }

        /// <summary>
        /// Is the given platform/release combination supported by the storage efficiency portion of this plugin.
        /// </summary>
        /// <param name="boundPlatform"></param>
        /// <returns></returns>
        public static bool IsSupportedByStorEff(this DM.BoundPlatformOSRow boundPlatform)
        {
            // Membership in the cache is the whole test: a row is supported only if it passed the
            // name-prefix filter and both checks in WeWantToLetUsersConfigureThisSystem.
            return cachedShelfClassCompatibility.ContainsKey(boundPlatform);
        }

        public static IEnumerable<DM.OperatingSystemReleaseRow> GetSupportedReleases(this DM.PlatformModelRow model)
        {
            // Throws KeyNotFoundException for a platform with no kept row.
            return cachedPlatformToReleaseMap[model];
        }

        private static bool WeWantToLetUsersConfigureThisSystem(DM.BoundPlatformOSRow boundPlatform, IEnumerable<ShelfClass> supportedShelfClasses)
        {

            if (boundPlatform.PlatformModelRow.IsPastKnownEndOfAvailability())
                return false; // Disable any RAs/already configured systems. Real life MR solutions probably won't be fit anyways.

            // Any shelf matching the ESAS_ONLY or MSAS prefix also matches MixedSAS. A row whose
            // shelves all belong to one of those families therefore counts two classes and passes,
            // while a row whose shelves match only the MSATA prefix counts one and is dropped.
            if (supportedShelfClasses.Count() <= 1)
                return false; // It's A-SAS if only one shelf class is supported, which doesn't have redundancy in it and so should be in some way disabled...

            return true;
        }

        private static IEnumerable<ShelfClass> DeriveSupportedShelfClasses(DM.BoundPlatformOSRow boundPlatform)
        {
            // Interpolate the list of supported shelves based on shelves already known to be bound to this platform/OS combination
            var supportedShelfClasses = from ShelfClass shelfClass in Enum.GetValues(typeof(ShelfClass)) // For each possible shelf class
                        where boundPlatform.GetBoundPlatformOSShelfRows().Where(binding => ShelfMatchesShelfClass(binding.ShelfRow, shelfClass)).Count() > 0 // See if a shelf exists that contains the shelves we wish supported in it and see that there is atleast one
                        select shelfClass;

            // A class is kept when at least one bound shelf matches it; enum values are visited in
            // declared order, which is also the order callers see.
            return supportedShelfClasses;
        }

        /// <summary>
        /// Determines if the specified shelf matches the given set of shelves.
        /// </summary>
        /// <param name="shelfRow"></param>
        /// <param name="shelfClass"></param>
        /// <returns></returns>
        public static bool ShelfMatchesShelfClass(DM.ShelfRow shelfRow, ShelfClass shelfClass)
        {
            // Matching is purely by shelf name prefix, and MixedSAS accepts either of two
            // prefixes, so one shelf can match several classes.
            switch (shelfClass)
            {
                case ShelfClass.Unspecified:
                    return false;
                case ShelfClass.MixedSAS:
                    return LooksLikeDS14(shelfRow) || LooksLikeDS4243(shelfRow);
                case ShelfClass.ESAS_ONLY:
                    return LooksLikeDS14(shelfRow);
                case ShelfClass.MSAS:
                    return LooksLikeDS4243(shelfRow);
                case ShelfClass.MSATA:
                    return LooksLikeDS2246(shelfRow);
                case ShelfClass.MSAS_48_DRIVE:
                    return LooksLikeDS4483(shelfRow);
                case ShelfClass.MSAS_48_DRIVE_12G:
                    return LooksLikeDS4486(shelfRow);
                case ShelfClass.MSAS_12G:
                    return LooksLikeDS4246(shelfRow);
                default:
                    // A ShelfClass member added without a case here throws as soon as a row with
                    // shelf bindings is tested. Inside the static constructor, that surfaces as a
                    // TypeInitializationException and leaves the whole type unusable.
                    throw new NotImplementedException("Unknown ShelfClass.");
            }
        }

        private static bool LooksLikeDS14(DM.ShelfRow shelfRow)
        {
            return shelfRow.ShelfName.StartsWith("DS14");
        }

        private static bool LooksLikeDS4243(DM.ShelfRow shelfRow)
        {
            return shelfRow.ShelfName.StartsWith("DS4243");
        }

        private static bool LooksLikeDS2246(DM.ShelfRow shelfRow)
        {
            return shelfRow.ShelfName.StartsWith("DS2246");
        }

        private static bool LooksLikeDS4483(DM.ShelfRow shelfRow)
        {
            return shelfRow.ShelfName.StartsWith("DS4483");
        }

        private static bool LooksLikeDS4486(DM.ShelfRow shelfRow)
        {
            return shelfRow.ShelfName.StartsWith("DS4486");
        }

        private static bool LooksLikeDS4246(DM.ShelfRow shelfRow)
        {
            return shelfRow.ShelfName.StartsWith("DS4246");
        }


        /// <summary>
        /// Determines the set of ShelfClasses supported by the given BoundPlatformOS.
        /// </summary>
        /// <param name="boundPlatform"></param>
        /// <returns></returns>
        public static IEnumerable<ShelfClass> GetSupportedShelfClasses(this DM.BoundPlatformOSRow boundPlatform)
        {
            // Throws KeyNotFoundException for rows that were not kept.
            return cachedShelfClassCompatibility[boundPlatform];
        }

        /// <summary>
        /// Determines if the given BoundPlatformOS supports the specified ShelfClass.
        /// </summary>
        /// <param name="boundPlatform"></param>
        /// <param name="shelfClass"></param>
        /// <returns></returns>
        public static bool SupportsShelfClass(this DM.BoundPlatformOSRow boundPlatform, ShelfClass shelfClass)
        {
            return boundPlatform.GetSupportedShelfClasses().Contains(shelfClass);
        }

        /// <summary>
        /// Returns the largest external shelf slot count that may be required for the specified bound platform.
        /// This API will only count slots for external storage based on the elgible supported shelf classes and should not be relied on to
        /// determine how many internal drive bay spots are available on the system itself (as controllers don't always have internal drives).
        /// </summary>
        /// <param name="boundPlatform"></param>
        /// <returns></returns>
        public static int LargestSupportedExternalShelfSlotCount(this DM.BoundPlatformOSRow boundPlatform)
        {
            // MixedSAS contributes 0, so the maximum comes from the single-family classes: for
            // example, {MixedSAS, ESAS_ONLY, MSAS} gives max(0, 14, 24) = 24. Rows kept by the
            // constructor had at least two classes when checked, so Max does not see an empty
            // sequence for them.
            return boundPlatform.GetSupportedShelfClasses().Select(s => s.GetSlotCountForShelfClass()).Max();
        }

        public static int GetSlotCountForShelfClass(this ShelfClass shelfClass)
        {
            switch (shelfClass)
            {
                case ShelfClass.MixedSAS:
                    return 0;

                case ShelfClass.ESAS_ONLY:
                    return 14;

                case ShelfClass.MSAS:
                case ShelfClass.MSATA:
                    return 24;

                case ShelfClass.MSAS_48_DRIVE:
                case ShelfClass.MSAS_48_DRIVE_12G:
                    return 48;

                case ShelfClass.MSAS_12G:
                    return 24;

                default:
                    // Any ShelfClass member not listed throws, so a new member needs a count here
                    // as well as a case in ShelfMatchesShelfClass.
                    throw new NotImplementedException();
            }
        }


    }
}
