/*
 * Turns a solved site into a PortableModel of storage systems, shelves and disks. AddSolution
 * picks one of two layouts: one site-shared system that receives every pool's shelves, or one or
 * more dedicated systems per pool, and it rejects any mix of the two. Every system row goes
 * through MakeStorageSystemRow, which draws the next per-site number to name the controllers.
 * Every shelf goes through AddShelvesToSystem, using a DriveInformationForExport that picks the
 * shelf model and the drive part number. The per-site counter dictionary also records which sites
 * already received a system, so a site can be added to one builder only once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Portability;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.CommonMath;
using BoundPlatformOSRow = GaldaLor.Synergy.Data.DM.BoundPlatformOSRow;
using DriveRow = GaldaLor.Synergy.Data.DM.DriveRow;
using ShelfRow = GaldaLor.Synergy.Data.DM.ShelfRow;
using StorageSystemRow = GaldaLor.Synergy.Model.Portability.PortableModel.StorageSystemRow;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic {
    /// <summary>
    /// A PortableModel builder that is less awful to use than <c>StorageSystemRow.AddNewSystem</c>
    /// and <c>ShelfRow.FillWithDisks</c>.
    /// </summary>
    public class GaldaLorModelBuilder {
        /// <summary>
        /// Holds the last system number handed out per site. A site appears here only after its
        /// first system row is made, and AddSolution relies on that to reject a repeated site.
        /// </summary>
        Dictionary<Site, int> systemNumberBySiteBasis;

        /// <summary>
        /// Construct a GaldaLorModelBuilder for a new PortableModel.
        /// </summary>
        public GaldaLorModelBuilder() {
            Model = new PortableModel();
            systemNumberBySiteBasis = new Dictionary<Site, int>();
        }

        /// <summary>
        /// Gets the read/write <c>PortableModel</c> produced by this builder.
        /// </summary>
        public PortableModel Model { get; private set; }

        /// <summary>
        /// AddSolution sets this before any other step. The helpers below read the site and its
        /// hardware from here instead of taking parameters, so they need AddSolution to have set it
        /// first.
        /// </summary>
        IGaldaLorSiteSolutionDetails CurrentSiteSolution { get; set; }

        /// <summary>
        /// Add a solution to the PortableModel maintained by this builder.
        /// </summary>
        /// <param name="siteSolution">the solved system requirements at a site</param>
        public void AddSolution(IGaldaLorSiteSolutionDetails siteSolution) {
            // This check must run before CurrentSiteSolution is replaced; a site that already got
            // a system in this builder throws ArgumentOutOfRangeException.
            ComplainIfWeSawThisSiteBefore(siteSolution.Site);
            CurrentSiteSolution = siteSolution;

            // Exactly one shared system with no pool-dedicated systems puts all pools on one
            // system. In every other case the site must use pool-dedicated systems only.
            if (ThisSiteHasJustOneSystem()) {
                AddTrivialSystem();
            } else {
                // These checks, together with the null check below, leave only sites whose systems
                // are all pool-dedicated. More than one shared system, a shared system beside
                // dedicated ones, or any shared information at all (even with a count of zero)
                // throws.
                ThrowExceptionOnMultipleSiteSharedStorageSystems();
                ThrowExceptionIfSharedAndPoolSystemsAreBothPresent();

                if (CurrentSiteSolution.SiteSharedStorageSystemInformation != null) {
                    throw new SiteHardwareDeterminationException();
                }

                // Each pool gets its own run of systems, and numbering continues across pools
                // because they share the per-site counter.
                foreach (IPoolHardware poolHardware in siteSolution.PoolHardware) {
                    CreateStorageSystemsForStoragePool(siteSolution.Site.Name, poolHardware);
                }
            }
        }

        /// <summary>
        /// Builds TotalCount identical systems for one pool and splits the pool's external shelves
        /// evenly across them; each system also gets one embedded shelf if the pool uses internal
        /// shelves. A pool with no dedicated system information, or with a count of zero, throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void CreateStorageSystemsForStoragePool(string siteName, IPoolHardware poolHardware) {
            if (GetSystemCount(poolHardware.PoolDedicatedStorageSystemInformation) == 0) {
                throw new ArgumentOutOfRangeException("poolHardware");
            }

            ShelfClass shelfType = poolHardware.ShelfInformation.ShelfType;

            // The solver carried the platform row in the system information's Tag, and the cast
            // fails if Tag holds any other type.
            BoundPlatformOSRow boundModel = GetTaggedPlatform(poolHardware.PoolDedicatedStorageSystemInformation);

            // One drive specification serves the external shelves of every system in the pool, so
            // the shelf model and the part number are resolved only once.
            var exportShelfInformation = new DriveInformationForExport(
                poolHardware.StoragePool.DriveType, shelfType,
                poolHardware.ShelfInformation.ShelfInformation.ExternalDiskCount,
                boundModel);

            // Example: 2 systems and 8 external shelves give 4 shelves per system. With 7 shelves
            // the remainder of 1 throws NotImplementedException before any system row is made.
            int systemCount = GetPoolSliceCount(poolHardware);
            int shelvesPerSlice = GetShelvesPerSlice(poolHardware, systemCount);
            for (int i=0;i<systemCount;i++) { 
                var system = MakeStorageSystemRow(boundModel, poolHardware.StoragePool);

                // Internal disks use their own drive count, so they may resolve to a different
                // shelf model and part number than the external shelves. Only one embedded shelf
                // is added per system, whatever InternalShelfCount is.
                if (poolHardware.ShelfInformation.ShelfInformation.InternalShelfCount > 0) {
                    var internalShelfDiskSpecification = new DriveInformationForExport(
                    poolHardware.StoragePool.DriveType, shelfType,
                    poolHardware.ShelfInformation.ShelfInformation.InternalDiskCount,
                    boundModel);

                    AddShelvesToSystem(system, internalShelfDiskSpecification, 1, true);
                }

                AddShelvesToSystem(system, exportShelfInformation, shelvesPerSlice, false);
            }
        }

        private static BoundPlatformOSRow GetTaggedPlatform(StorageSystemInformation sysInfo) {
            return (BoundPlatformOSRow)sysInfo.Tag;
        }

        /// <summary>
        /// Returns 1 when the pool has no dedicated system information, otherwise its TotalCount.
        /// </summary>
        private static int GetPoolSliceCount(IPoolHardware poolHardware) {
            if (poolHardware.PoolDedicatedStorageSystemInformation == null) {
                return 1;
            }

            return poolHardware.PoolDedicatedStorageSystemInformation.TotalCount;
        }

        /// <summary>
        /// A slice count of zero would divide by zero here; CreateStorageSystemsForStoragePool
        /// rejects a count of zero before calling.
        /// </summary>
        private static int GetShelvesPerSlice(IPoolHardware poolHardware, int slices) {
            int shelvesPerSystem = poolHardware.ShelfInformation.ShelfInformation.ExternalShelfCount / slices;
            int shelfRemainder = poolHardware.ShelfInformation.ShelfInformation.ExternalShelfCount % slices;

            // A remainder is not spread across systems; the whole pool is refused instead.
            if (shelfRemainder > 0) {
                throw new NotImplementedException("Uneven shelf counts per storage system.");
            }

            return shelvesPerSystem;
        }

        private StorageSystemRow MakeSiteSharedSystemIfNecessary(IGaldaLorSiteSolutionDetails siteSolution) {
            if (siteSolution.SiteSharedStorageSystemInformation == null) {
                return null;
            }

            BoundPlatformOSRow boundModel = GetTaggedPlatform(siteSolution.SiteSharedStorageSystemInformation);

            return MakeStorageSystemRow(boundModel, null);
        }

        private void ComplainIfWeSawThisSiteBefore(Site site) {
            if (systemNumberBySiteBasis.ContainsKey(site)) {
                throw new ArgumentOutOfRangeException("site");
            }
        }

        /// <summary>
        /// Example: a shared count of 1 with every pool's dedicated information null or zero gives
        /// true. A shared count of 1 plus one pool with 2 dedicated systems gives false, and
        /// AddSolution then throws.
        /// </summary>
        private bool ThisSiteHasJustOneSystem() {
            return GetSystemCount(CurrentSiteSolution.SiteSharedStorageSystemInformation) == 1 && GetPoolHardwareSystemCountTotal() == 0;
        }

        /// <summary>
        /// Null dedicated information counts as zero, so pools without their own systems add
        /// nothing to the total.
        /// </summary>
        private int GetPoolHardwareSystemCountTotal() {
            return CurrentSiteSolution.PoolHardware.Sum(ph => GetSystemCount(ph.PoolDedicatedStorageSystemInformation));
        }

        /// <summary>
        /// Puts every pool on the one shared system: for each pool, an optional embedded shelf and
        /// then all of its external shelves. A pool that still carries dedicated system
        /// information, even with a count of zero, throws ArgumentOutOfRangeException after the
        /// earlier pools' shelves have already been added.
        /// </summary>
        private void AddTrivialSystem() {
            BoundPlatformOSRow boundModel = GetTaggedPlatform(CurrentSiteSolution.SiteSharedStorageSystemInformation);
            StorageSystemRow system = MakeStorageSystemRow(boundModel, null);

            foreach (IPoolHardware poolHardware in CurrentSiteSolution.PoolHardware) {
                ShelfClass shelfType = poolHardware.ShelfInformation.ShelfType;
                // At sites whose name starts with "Backup", the shelf class passed on is None.
                // That changes the shelf model chosen for 24- and 48-drive shelves and is also
                // handed to DriveVitalsByType.
                if (CurrentSiteSolution.Site.Name.StartsWith("Backup")) {
                    shelfType = ShelfClass.Unspecified;
                }

                if (poolHardware.PoolDedicatedStorageSystemInformation != null) {
                    throw new ArgumentOutOfRangeException();
                }
                StoragePool pool = poolHardware.StoragePool;
                if (poolHardware.ShelfInformation.ShelfInformation.InternalShelfCount > 0) {
                    var internalShelfDiskSpecification = new DriveInformationForExport(
                        poolHardware.StoragePool.DriveType, shelfType,
                        poolHardware.ShelfInformation.ShelfInformation.InternalDiskCount,
                        boundModel);

                    AddShelvesToSystem(system,
                        internalShelfDiskSpecification,
                        1, true);
                }

                var exportShelfInformation = new DriveInformationForExport(
                    pool.DriveType, shelfType, poolHardware.ShelfInformation.ShelfInformation.ExternalDiskCount,
                    boundModel);
                AddShelvesToSystem(system, exportShelfInformation,
                    poolHardware.ShelfInformation.ShelfInformation.ExternalShelfCount, false);
            }
        }

        /// <summary>
        /// Adds count shelves of one model and fills each with the given disk part number; a count
        /// of zero adds nothing. ImportedChannel and IsEmbedded are set together, so the text flag
        /// and the boolean always agree.
        /// </summary>
        private static void AddShelvesToSystem(StorageSystemRow system, DriveInformationForExport exportSpec, int count, bool isInternal) {
            for (int i=0;i<count;i++) {
                var shelf = system.AddShelfByModelIdentifier(exportSpec.ShelfIdentifier);
                shelf.ImportedChannel = isInternal ? "EMBEDDED=true" : "EMBEDDED=false";
                shelf.IsEmbedded = isInternal;
                shelf.FillWithDisks(exportSpec.DiskIdentifier);
            }
        }

        private void ThrowExceptionOnMultipleSiteSharedStorageSystems() {
            if (GetSystemCount(CurrentSiteSolution.SiteSharedStorageSystemInformation) > 1) {
                throw new SiteHardwareDeterminationException("Can't output model given >1 shared storage systems at a site.");
            }
        }

        private void ThrowExceptionIfSharedAndPoolSystemsAreBothPresent() {
            if (GetSystemCount(CurrentSiteSolution.SiteSharedStorageSystemInformation) > 0 && GetPoolHardwareSystemCountTotal() > 0) {
                throw new SiteHardwareDeterminationException("Can't output model given both shared site systems and dedicated pool systems");
            }
        }

        /// <summary>
        /// Mapping from drive types to appropriate control and shelf models is unfortunately
        /// complicated.
        /// </summary>
        public class DriveInformationForExport {
            /// <summary>
            /// Determines appropriate hardware for the given specifications.
            /// </summary>
            /// <param name="driveType">the drive type</param>
            /// <param name="shelfType">the drive shelf type</param>
            /// <param name="drivesPerShelf">the number of drives required in the finished export</param>
            /// <param name="boundModel">the platform model</param>
            public DriveInformationForExport(DriveType driveType, ShelfClass shelfType,
                int drivesPerShelf, BoundPlatformOSRow boundModel) {
                // Looks up the capacity and speed for this drive type, given the platform, shelf
                // class and drive count. The part-number search below matches on these values.
                var driveVitals = new DriveVitalsByType(boundModel, shelfType, drivesPerShelf)[driveType];

                // The drives per shelf choose the shelf model. 12 and 20 map to one model each, 14
                // depends on drive type (FC or SATA only), and 24 and 48 depend on the shelf
                // class. Any other count, or a 48-drive shelf of another class, leaves
                // ShelfIdentifier null, so the lookup below matches no shelf and Single throws
                // InvalidOperationException.
                switch (drivesPerShelf) {
                    case 12:
                        ShelfIdentifier = "DS12-ESAS";
                        break;

                    case 14:
                        switch (driveType) {
                            case DriveType.FC_SAS:
                                ShelfIdentifier = "DS14-Mk4-FC";
                                break;

                            case DriveType.SATA:
                                ShelfIdentifier = "DS14-Mk2-AT";
                                break;

                            default:
                                throw new NotImplementedException("Unimplemented drive type.");
                        }
                        break;

                    case 20:
                        ShelfIdentifier = "DS20-ESAS";
                        break;

                    case 24:
                        if (shelfType == ShelfClass.MSATA) {
                            ShelfIdentifier = "DS2246";
                        } else if (shelfType == ShelfClass.MSAS_12G) {
                            ShelfIdentifier = "DS4246";
                        } else {
                            ShelfIdentifier = "DS4243";
                        }
                        break;

                    case 48:
                        if (shelfType == ShelfClass.MSAS_48_DRIVE) {
                            ShelfIdentifier = "DS4483";
                        } else if (shelfType == ShelfClass.MSAS_48_DRIVE_12G) {
                            ShelfIdentifier = "DS4486";
                        }
                        break;
                }

                // The shelf row must exist exactly once by name, in the same DataSet as the
                // platform row; Single throws on none or on several.
                DM data = (DM)boundModel.Table.DataSet;
                ShelfRow appropriateShelf = data.Shelf.Rows.Cast<ShelfRow>()
                    .Single(shelf => shelf.ShelfName.Equals(ShelfIdentifier));

                // Candidates are drives bound to this platform whose marketing capacity and speed
                // exactly equal the drive vitals.
                var allBoundDrives = boundModel.GetBoundPlatformOSDriveRows()
                    .Select(bposd => bposd.DriveRow)
                    .Where(drive => drive.MarketingCapacity_GB == (decimal) driveVitals.RawMarketingCapacity &&
                                    drive.DriveSpeed == driveVitals.RotationalSpeed_kRPM)
                    .ToList();

                // Keeps only the candidates that are bound to the chosen shelf model.
                var compatibleDrives = allBoundDrives
                    .Where(drive => DriveIsCompatibleWithShelf(drive, appropriateShelf))
                    .ToList();

                // The fallback runs only for platforms with a positive embedded shelf id. It
                // searches the drives bound to the embedded shelf by capacity alone, not speed.
                if (compatibleDrives.Count == 0 && !boundModel.PlatformModelRow.IsEmbeddedShelfIdNull()
                    && boundModel.PlatformModelRow.EmbeddedShelfId > 0) {
                    // if this drive is pastKnownEndOfAvailability, we should pick the the other drive bound to the embedded shelf on the model (and
                    // the other bound to the external)
                    IEnumerable<DriveRow> embeddedDrivesAllApplicableBindings = boundModel.GetEmbeddedDriveShelfBindings()
                        .Select(bpshelf => bpshelf.DriveRow);
                    Func<DriveRow, bool> onlyBoundToApplicableShelf = delegate(DriveRow bsd) {
                        return !bsd.IsPastKnownEndOfAvailability()
                            && bsd.MarketingCapacity_GB == (decimal) driveVitals.RawMarketingCapacity;
                    };
                    var applicableEmbeddedDrives = embeddedDrivesAllApplicableBindings.Where(onlyBoundToApplicableShelf)
                        .Distinct();
                    // Exactly one distinct drive must remain, or Single throws
                    // InvalidOperationException. The return skips the normal path below.
                    var drive = applicableEmbeddedDrives.Single();
                    DiskIdentifier = drive.PartNumber;
                    return;
                }
                
                // With no match and no embedded shelf, DiskIdentifier stays null. More than one
                // compatible drive makes Single throw.
                if (compatibleDrives.Count > 0) {
                    var drive = compatibleDrives.Single();
                    DiskIdentifier = drive.PartNumber;
                }
            }

            /// <summary>
            /// Returns true when the drive has at least one shelf binding row with this shelf's id.
            /// </summary>
            static bool DriveIsCompatibleWithShelf(DriveRow drive, ShelfRow shelf) {
                return drive.GetBoundShelfDriveRows()
                    .Where(bsd => bsd.ShelfId == shelf.ShelfId).Count() > 0;
            }

            void ConfigureForDSxx_ESAS(DriveType driveType) {
                switch (driveType) {
                    case DriveType.FC_SAS: DiskIdentifier = "X289A"; break;
                    case DriveType.SATA: DiskIdentifier = "X298A"; break;
                }
            }

            /// <summary>
            /// Gets the ShelfIdentifier for export.
            /// </summary>
            public string ShelfIdentifier { get; private set; }

            /// <summary>
            /// Gets the DiskIdentifier for export.
            /// </summary>
            public string DiskIdentifier { get; private set; }
        }

        /// <summary>
        /// Null information means no systems, so callers can count optional shared or dedicated
        /// information the same way.
        /// </summary>
        private int GetSystemCount(StorageSystemInformation sysInfo) {
            if (sysInfo == null) {
                return 0;
            }

            return sysInfo.TotalCount;
        }

        /// <summary>
        /// Pool is null for a shared system, which keeps the drive type out of the controller
        /// names.
        /// </summary>
        StorageSystemRow MakeStorageSystemRow(BoundPlatformOSRow versionedModel, StoragePool pool) {
            int controllerCount = versionedModel.PlatformModelRow.GetControllerCount();
            string[] controllerNames = GenerateNewControllerNames(controllerCount, pool);
            StorageSystemRow system = Model.AddNewSystem(versionedModel.PlatformModelRow, controllerNames);

            // Keep RPT up to date with latest versions:
            system.ImportedOperatingSystemVersion = versionedModel.OperatingSystemReleaseRow.Version;
            system.DM_OSId = versionedModel.OSId;

            return system;
        }

        /// <summary>
        /// Each call draws a new per-site number. Example: site "North", third system, two
        /// controllers gives "North3a" and "North3b". A SATA pool at a site with more than one pool
        /// gives "NorthSATA3a" and "NorthSATA3b". A single-controller model gets the bare name with
        /// no letter.
        /// </summary>
        string[] GenerateNewControllerNames(int controllerCount, StoragePool pool) {
            int systemNumber = GetNextStorageSystemNumberForCurrentSite();

            string singleControllerName = string.Format("{0}{1}", CurrentSiteSolution.Site.Name, systemNumber);
            if (pool != null && CurrentSiteSolution.Site.StoragePools.Count > 1) {
                singleControllerName = string.Format("{0}{1}{2}", CurrentSiteSolution.Site.Name, NameDriveType(pool.DriveType), systemNumber);
            }
            if (controllerCount == 1) {
                return new string[1] { singleControllerName };
            }

            return Enumerable.Range(0, controllerCount).Select(i => (singleControllerName + GetAlphabetLetter(i))).ToArray();            
        }

        /// <summary>
        /// Only FC and SATA have a name part, and FC is written as "SAS/FC". Any other type throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static string NameDriveType(DriveType type) {
            switch (type) {
                case DriveType.FC_SAS:
                    return "SAS/FC";
                case DriveType.SATA:
                    return "SATA";
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }

        /// <summary>
        /// Controller suffixes stop at 'b', so a platform that reports more than two controllers
        /// makes naming throw.
        /// </summary>
        char GetAlphabetLetter(int i) {
            switch (i) {
                case 0:
                    return 'a';
                case 1:
                    return 'b';
                default:
                    throw new ArgumentOutOfRangeException("i", "only two controllers per system supported");
            }
        }

        /// <summary>
        /// Starts each site at 1 and returns the incremented value on every later call: the first
        /// system gets 1, the second gets 2, and so on.
        /// </summary>
        int GetNextStorageSystemNumberForCurrentSite() {
            Site site = CurrentSiteSolution.Site;
            if (systemNumberBySiteBasis.ContainsKey(site)) {
                return systemNumberBySiteBasis[site] += 1;
            }

            systemNumberBySiteBasis[site] = 1;
            return 1;
        }
    }
}
