/*
 * Works out which drives and shelves one platform and OS pairing supports, and answers two
 * queries: the largest drive capacity usable in every shelf kind present, and which shelves accept
 * given drives. The constructor takes a bound platform row, or resolves one from a model name and
 * version string. It reads the row's shelf-drive bindings once and fills the drive set, the
 * embedded shelf, the external shelves, a shelf-to-drive lookup and the embedded and external
 * drive sets. The public queries only read these collections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Data;
using BoundPlatformOSRow = GaldaLor.Synergy.Data.DM.BoundPlatformOSRow;
using DriveRow = GaldaLor.Synergy.Data.DM.DriveRow;
using ShelfRow = GaldaLor.Synergy.Data.DM.ShelfRow;

namespace GaldaLor.Synergy.CommonMath
{
    public class StorageSystemCompatibilityInformation
    {
        public BoundPlatformOSRow BoundPlatform { get; private set; }

        private readonly HashSet<DriveRow> supportedDrives;
        private readonly ShelfRow embeddedShelf;
        private readonly HashSet<ShelfRow> supportedExternalShelves;
        private readonly ILookup<ShelfRow,DriveRow> supportedDrivesByShelf;

        /// <summary>
        /// Static so that FindBoundPlatform can use it before any instance exists.
        /// </summary>
        private static readonly DM data = LazyDataManagerLoader.DataManager;

        public ShelfRow SupportedEmbeddedShelf { get { return embeddedShelf; } }
        public IEnumerable<ShelfRow> SupportedExternalShelves { get { return supportedExternalShelves.AsEnumerable(); } }
        public ILookup<ShelfRow, DriveRow> SupportedDrivesByShelf { get { return supportedDrivesByShelf; } }
        public IEnumerable<DriveRow> SupportedDrives { get { return supportedDrives; } }

        /// <summary>
        /// The pair is resolved through FindBoundPlatform, which throws an ArgumentException when no
        /// match exists.
        /// </summary>
        public StorageSystemCompatibilityInformation(string systemModel, string ontapVersion) : this(FindBoundPlatform(systemModel, ontapVersion))
        {
        }

        public StorageSystemCompatibilityInformation(BoundPlatformOSRow boundPlatform)
        {
            this.BoundPlatform = boundPlatform;
            var bindings = boundPlatform.GetBoundPlatformOsShelfDriveRows();
            this.supportedDrives = new HashSet<DriveRow>(bindings.Select(binding => binding.BoundShelfDriveRow.DriveRow).Distinct());
            // Null when the platform has no embedded shelf bindings; if several shelves are bound,
            // only the first in binding order is kept.
            this.embeddedShelf = boundPlatform.GetEmbeddedDriveShelfBindings().Select(binding => binding.ShelfRow).Distinct().FirstOrDefault();
            // Only bindings with a positive expansion drive count make a shelf external, so the
            // embedded shelf can also land here.
            this.supportedExternalShelves = bindings.Where(binding => binding.MaxExpansionDriveCount > 0).Select(binding => binding.BoundShelfDriveRow.ShelfRow).Distinct().ToHashSet();

            // Looking up a shelf with no binding yields an empty sequence rather than an error,
            // and the drive helpers below rely on that.
            this.supportedDrivesByShelf = bindings.Select(binding => binding.BoundShelfDriveRow).ToLookup(info=>info.ShelfRow, info=>info.DriveRow);

            // Both helpers read embeddedShelf, supportedExternalShelves and the lookup, so these
            // two assignments must stay after them.
            this.internalDrives = GetEmbeddedDrives();
            this.externalDrives = GetExternalDrives();
        }

        private bool CanBeUsedAsExternalShelf(ShelfRow shelfModel, BoundPlatformOSRow boundPlatform)
        {
            if (boundPlatform.PlatformModelRow.Name.StartsWith("FAS2240"))
            {
                return true;
            }

            if (boundPlatform.PlatformModelRow.IsESeries())
            {
                return true;
            }

            return shelfModel != this.embeddedShelf;
        }

        private HashSet<DriveRow> GetEmbeddedDrives()
        {
            if (embeddedShelf == null)
            {
                return new HashSet<DriveRow>();
            }

            return supportedDrivesByShelf[embeddedShelf].ToHashSet();

        }

        private HashSet<DriveRow> GetExternalDrives()
        {
            return supportedExternalShelves.SelectMany(s => supportedDrivesByShelf[s]).ToHashSet();
        }

        /// <summary>
        /// Tries the version string as given. If it parses with a suffix, it tries again with every
        /// occurrence of that suffix removed, and otherwise throws.
        /// </summary>
        private static BoundPlatformOSRow FindBoundPlatform(string systemModel, string ontapVersion)
        {
            var version = OntapVersion.FromVersionString(ontapVersion);
            if (data.PlatformModel[systemModel].VersionedSelves.ContainsKey(ontapVersion))
            {
                return data.PlatformModel[systemModel].VersionedSelves[ontapVersion];
            }
            if (!string.IsNullOrEmpty(version.Suffix))
            {
                var shortVersion = ontapVersion.Replace(version.Suffix, string.Empty);
                if (data.PlatformModel[systemModel].VersionedSelves.ContainsKey(shortVersion))
                {
                    return data.PlatformModel[systemModel].VersionedSelves[shortVersion];
                }
            }

            throw new ArgumentException(string.Format("No bound platform exists for system model '{0}' and version '{1}'.", systemModel, ontapVersion));
        }

        /// <summary>
        /// Groups drives by marketing capacity and returns the largest group that has a drive for
        /// the embedded shelf, if one exists, and a drive for an external shelf, if any exist. With
        /// 4000 and 8000 groups where 8000 drives fit only external shelves and there is an
        /// embedded shelf, the 4000 group is returned. Empty means no group qualified.
        /// </summary>
        public IEnumerable<DriveRow> GetSuitableLargeMatchingDrives()
        {
            var groups = supportedDrives.GroupBy(d => d.MarketingCapacity_GB);
            var matchedGroups = from g in groups where AtLeastOneDriveMatchesEmbeddedShelfIfItExists(g) where AtLeastOneDriveMatchesAnExternalShelfIfOneExists(g) select g;
            var sortedGroups = matchedGroups.OrderByDescending(g=>g.Key);
            var suitableGroup = sortedGroups.FirstOrDefault();
            return suitableGroup ?? Enumerable.Empty<DriveRow>();
        }

        private readonly HashSet<DriveRow> internalDrives;
        private readonly HashSet<DriveRow> externalDrives;

        /// <summary>
        /// Any group passes when there is no embedded shelf.
        /// </summary>
        private bool AtLeastOneDriveMatchesEmbeddedShelfIfItExists(IEnumerable<DriveRow> drives)
        {
            return embeddedShelf == null || drives.FirstOrDefault(internalDrives.Contains) != null;
        }

        /// <summary>
        /// Any group passes when the platform has no external shelves.
        /// </summary>
        private bool AtLeastOneDriveMatchesAnExternalShelfIfOneExists(IEnumerable<DriveRow> drives)
        {
            return supportedExternalShelves.Count == 0 || drives.FirstOrDefault(d => externalDrives.Contains(d)) != null;
        }

        public IEnumerable<ShelfRow> GetCompatibleShelvesByDrives(IEnumerable<DriveRow> drives)
        {
            return drives.SelectMany(GetCompatibleShelvesByDrive).Distinct();
        }

        /// <summary>
        /// Yields the embedded shelf first for an internal drive, then each external shelf bound to
        /// it; a shelf that is both may come twice, and the caller's Distinct removes that.
        /// </summary>
        private IEnumerable<ShelfRow> GetCompatibleShelvesByDrive(DriveRow drive)
        {
            if (internalDrives.Contains(drive))
            {
                yield return embeddedShelf;
            }
            if (externalDrives.Contains(drive))
            {
                foreach (var externalShelf in supportedExternalShelves)
                {
                    if (supportedDrivesByShelf[externalShelf].Contains(drive))
                    {
                        yield return externalShelf;
                    }
                }
            }
        }
    }
}
