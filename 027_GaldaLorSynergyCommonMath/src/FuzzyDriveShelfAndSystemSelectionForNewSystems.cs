using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.CommonMath
{
    /// <summary>
    /// Cascading choices for specifying a new system by drive, then external shelf, then
    /// operating system, and the resolution of those fuzzy choices back to catalogue rows for each
    /// platform. Only supported platforms that are not past end of availability, with releases
    /// supported for specifying new systems, are considered.
    /// </summary>
    public static class FuzzyDriveShelfAndSystemSelectionForNewSystems
    {
        /// <summary>
        /// The catalogue rows that a fuzzy drive and shelf stand for on one platform and release.
        /// A drive is null when the platform has no matching drive in that place.
        /// </summary>
        public class ResolvedModelInformation
        {
            public BoundPlatformOSRow BoundPlatform { get; set; }
            public DriveRow InternalDrive { get; set; }
            public DriveRow ExternalDrive { get; set; }
            public ShelfRow ExternalShelf { get; set; }
        }

        /// <summary>
        /// Built on first use from the data manager; later catalogue changes are not picked up.
        /// </summary>
        private static readonly Lazy<List<StorageSystemCompatibilityInformation>> candidates =
            new Lazy<List<StorageSystemCompatibilityInformation>>(() =>
                GaldaLorSupportedPlatform.GetGaldaLorSupportPlatformExcludingEOASystems()
                    .SelectMany(platform => platform.GetBoundPlatformOSRows())
                    .Where(bp => bp.OperatingSystemReleaseRow.GetParsedOntapVersion().IsSupportedForSpecifyingNewSystems())
                    .Select(bp => new StorageSystemCompatibilityInformation(bp))
                    .ToList());

        /// <summary>
        /// Every drive, as type and marketing size, that some candidate platform takes in an
        /// external shelf; smallest first within each drive type.
        /// </summary>
        public static IEnumerable<FuzzyDrive> GetAvailableDrives()
        {
            return candidates.Value
                .SelectMany(info => info.SupportedExternalShelves.SelectMany(shelf => info.SupportedDrivesByShelf[shelf]))
                .Where(drive => !drive.IsPastKnownEndOfAvailability())
                .Select(ToFuzzyDrive)
                .Distinct()
                .OrderBy(drive => drive.DriveType)
                .ThenBy(drive => drive.RawMarketingCapacity_GB)
                .ToList();
        }

        /// <summary>
        /// The external shelves that take the chosen drive on at least one candidate platform.
        /// </summary>
        public static IEnumerable<FuzzyShelf> GetAvailableShelvesGivenDriveChoice(FuzzyDrive fuzzyDrive)
        {
            return candidates.Value
                .SelectMany(info => info.SupportedExternalShelves.Where(shelf => FindDrive(info, shelf, fuzzyDrive) != null))
                .Select(ToFuzzyShelf)
                .Distinct()
                .OrderBy(shelf => shelf.Name)
                .ToList();
        }

        /// <summary>
        /// The releases on which some candidate platform takes the chosen drive in the chosen
        /// external shelf, oldest first.
        /// </summary>
        public static IEnumerable<OperatingSystemReleaseRow> GetAvailableOperatingSystemsGivenDriveAndShelfChoice(FuzzyDrive fuzzyDrive, FuzzyShelf fuzzyShelf)
        {
            return candidates.Value
                .Where(info => FindDrive(info, FindShelf(info, fuzzyShelf), fuzzyDrive) != null)
                .Select(info => info.BoundPlatform.OperatingSystemReleaseRow)
                .Distinct()
                .OrderBy(release => release.GetParsedOntapVersion())
                .ToList();
        }

        /// <summary>
        /// One entry for each candidate platform on the given release. The internal drive is the
        /// matching drive of the embedded shelf, the external shelf the matching supported
        /// external shelf (null when no shelf is chosen), and the external drive the matching
        /// drive in that shelf.
        /// </summary>
        public static IEnumerable<ResolvedModelInformation> ResolveModelInformation(FuzzyDrive fuzzyDrive, FuzzyShelf fuzzyShelf, string operatingSystemVersion)
        {
            foreach (var info in candidates.Value.Where(i => i.BoundPlatform.OperatingSystemReleaseRow.Version == operatingSystemVersion))
            {
                var externalShelf = FindShelf(info, fuzzyShelf);
                yield return new ResolvedModelInformation
                {
                    BoundPlatform = info.BoundPlatform,
                    InternalDrive = FindDrive(info, info.SupportedEmbeddedShelf, fuzzyDrive),
                    ExternalShelf = externalShelf,
                    ExternalDrive = FindDrive(info, externalShelf, fuzzyDrive)
                };
            }
        }

        private static ShelfRow FindShelf(StorageSystemCompatibilityInformation info, FuzzyShelf fuzzyShelf)
        {
            if (fuzzyShelf == null) return null;
            return info.SupportedExternalShelves.FirstOrDefault(shelf => ToFuzzyShelf(shelf).Equals(fuzzyShelf));
        }

        /// <summary>
        /// A drive of the shelf matching the fuzzy drive's type and marketing size; drives still
        /// available are preferred.
        /// </summary>
        private static DriveRow FindDrive(StorageSystemCompatibilityInformation info, ShelfRow shelf, FuzzyDrive fuzzyDrive)
        {
            if (shelf == null || fuzzyDrive == null) return null;
            return info.SupportedDrivesByShelf[shelf]
                .Where(drive => ToFuzzyDrive(drive).Equals(fuzzyDrive))
                .OrderBy(drive => drive.IsPastKnownEndOfAvailability())
                .FirstOrDefault();
        }

        private static FuzzyDrive ToFuzzyDrive(DriveRow drive)
        {
            return new FuzzyDrive { RawMarketingCapacity_GB = (int)drive.MarketingCapacity_GB, DriveType = drive.GetDriveClass() };
        }

        private static FuzzyShelf ToFuzzyShelf(ShelfRow shelf)
        {
            return new FuzzyShelf { Name = shelf.ShelfName, SlotCount = shelf.DriveSlotCount };
        }
    }
}
