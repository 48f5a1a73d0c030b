/*
 * Finds the platform models that can hold a requested storage pool with the chosen drive, shelf
 * and operating system, and reports for each the disks and raw capacity used and left over.
 * Candidates come from the fuzzy drive/shelf/OS resolution, minus MetroCluster models, ordered by
 * ascending maximum raw capacity. For each candidate a SystemSpecifier built from the build
 * options works out drive, shelf and port counts. A candidate is skipped when no counts come back,
 * a needed internal or external drive is missing, or a disk or raw limit is exceeded.
 */
namespace GaldaLor.Synergy.QuickPlatformSelector.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using GaldaLor.Synergy.CommonMath;
    using GaldaLor.Synergy.CommonMath.BuildSpec;
    using GaldaLor.Synergy.CommonMath.Units;
    using GaldaLor.Synergy.Data;
    using static GaldaLor.Synergy.Data.DM;
    using GaldaLor.Synergy.Resources;

    public class DeterminesConformingSystemsByStoragePoolSizeAndBuildOptions : IDetermineConformingSystemsByStoragePoolSizeAndBuildOptions
    {
        #region Static methods

        /// <summary>
        /// Accepts only FAS model names, then every embedded model, then any other whose name ends
        /// in HA; a non-FAS embedded model fails because the FAS check runs first.
        /// </summary>
        private static bool IsOnShortList(TiB storagePoolSize, BoundPlatformOSRow boundPlatform)
        {
            if (!boundPlatform.PlatformModel.StartsWith("FAS")) { return false; }

            // All embedded models are on the shortlist
            if (ExtendsPlatformModelRow.IsEmbedded(boundPlatform.PlatformModelRow)) { return true; }

            return boundPlatform.PlatformModel.EndsWith("HA");
        }

        #endregion

        /// <summary>
        /// An iterator: no resolution or sizing runs until the caller enumerates, and each new
        /// enumeration repeats all of it.
        /// </summary>
        public IEnumerable<ModelAndHeadRoomInformation> DetermineConformingSystems(TiB storagePoolSize, DiskShelfAndOperatingSystemSelections diskShelfAndOperatingSystemSelections, SystemBuildOptions buildOptions)
        {
            // OrderBy is stable, so models with equal maximum raw capacity keep the order the
            // resolution returned them in.
            var orderedModels = FuzzyDriveShelfAndSystemSelectionForNewSystems.ResolveModelInformation(
                    diskShelfAndOperatingSystemSelections.SelectedDrive,
                    diskShelfAndOperatingSystemSelections.SelectedShelf,
                    diskShelfAndOperatingSystemSelections.SelectedOperatingSystem)
                .Where(modelInfo => !ExtendsPlatformModelRow.IsMetroCluster(modelInfo.BoundPlatform.PlatformModelRow))
                .OrderBy(modelInfo => modelInfo.BoundPlatform.MaxRawCapacity_GB);

            var selectedDriveRow = diskShelfAndOperatingSystemSelections.SelectedDrive;

            foreach (var boundPlatform in orderedModels)
            {
                // We test for this to exit cleanly in case we have an invalid selection for shelf/drive combo
                if (boundPlatform.InternalDrive == null && boundPlatform.ExternalDrive == null) { continue; }

                // A new specifier per candidate, since it is bound to that platform and its
                // external shelf; its DriveSummary is placed into the yielded result.
                var specifier = BuildSpecifier(buildOptions, boundPlatform.BoundPlatform, boundPlatform.ExternalShelf, selectedDriveRow);

                // The pool size is converted from TiB to GiB for sizing; a null result means this
                // model has no layout for the pool, and it is skipped.
                var drvShelfAndPortCounts = specifier.DetermineDriveShelfAndPortCounts((GiB)storagePoolSize);

                if (drvShelfAndPortCounts == null) { continue; }

                // Can't determine drive or shelf counts to save our life
                if (drvShelfAndPortCounts.ShelfAndPortCountSummary.ExternalDiskCount > 0 && boundPlatform.ExternalDrive == null)
                {
                    continue;
                }

                if (drvShelfAndPortCounts.ShelfAndPortCountSummary.InternalDiskCount > 0 && boundPlatform.InternalDrive == null)
                {
                    continue;
                }

                var maxDisks = boundPlatform.BoundPlatform.MaxDriveCount;
                var consumedDrives = drvShelfAndPortCounts.DriveCountSummary;
                // Raw capacity is in GB, e.g. 24 drives of 2000 GB give 48000,
                // later shown as 48 TB.
                var raw_GB = (decimal)(consumedDrives.TotalCount * selectedDriveRow.RawMarketingCapacity_GB);

                // SATA drives lower the disk limit to at most 96 for every model, e.g. a 144-disk
                // model is treated as 96; this lowered limit is also reported as MaximumDisks and
                // used for headroom.
                if (selectedDriveRow.DriveType == GaldaLor.Synergy.CommonMath.DriveType.SATA)
                {
                    maxDisks = Math.Min(96, maxDisks);
                }

                // We don't accept an end solution that busts the Maximum Raw amount
                // or causes too many disks to be purhcsed
                if (consumedDrives.TotalCount > maxDisks
                    || raw_GB > boundPlatform.BoundPlatform.MaxRawCapacity_GB
                    || (buildOptions.MultiPathHighAvailability && boundPlatform.BoundPlatform.PlatformModelRow.Name == "FAS2040HA"))
                {
                    // Also reached whenever multipath high availability is requested for the
                    // FAS2040HA model, regardless of counts.
                    continue;
                }

                // The cast applies before dividing, so MaximumRaw_TB is whole TB, truncated: a
                // 2500 GB maximum gives 2.
                var model = new ModelInformation
                                {
                                    MaximumDisks = maxDisks, 
                                    MaximumRaw_TB = (int)boundPlatform.BoundPlatform.MaxRawCapacity_GB / 1000,
                                    ModelNumber = boundPlatform.BoundPlatform.PlatformModelRow.Name,
                                    OntapVersion = boundPlatform.BoundPlatform.OperatingSystemReleaseRow.Version,
                                    Image = PlatformImages.GetPlatformImageByNameWithFallback(boundPlatform.BoundPlatform.PlatformModelRow.RackUnits, ExtendsPlatformModelRow.GetIdentifiersForImageLookups(boundPlatform.BoundPlatform.PlatformModelRow))
                                };

                // ConsumedRawTB truncates the same way, e.g. 47999 GB gives 47.
                var consumptionInfo = new DriveConsumptionInformation
                                          {
                                              ConsumedDisks = consumedDrives,
                                              ConsumedRawTB = (int)raw_GB / 1000,
                                              ConsumedShelvesAndPorts = drvShelfAndPortCounts.ShelfAndPortCountSummary
                                          };

                // Both values are already truncated, so headroom can differ from the exact
                // difference: 2500 GB maximum and 1600 GB used give 2 − 1 = 1 TB, though 900 GB
                // remain.
                var headRoomInfo = new HeadRoomInfomation { RemainingDisks = model.MaximumDisks - consumptionInfo.ConsumedDisks.TotalCount, RemainingRawTB = model.MaximumRaw_TB - consumptionInfo.ConsumedRawTB };

                yield return new ModelAndHeadRoomInformation
                       {
                           Model = model,
                           DriveSummaryInformation = specifier.DriveSummary,
                           Consumption = consumptionInfo,
                           HeadRoom = headRoomInfo,
                           CreationInformation = drvShelfAndPortCounts.CreationInfo
                       };
            }
        }

        #region Methods

        /// <summary>
        /// Sets the drive size, adds the shelf name only for a non-null shelf, then assigns build
        /// options last so they land on whatever specifier the fluent calls returned.
        /// </summary>
        private static SystemSpecifier BuildSpecifier(SystemBuildOptions buildOptions, BoundPlatformOSRow boundPlatform, ShelfRow externalShelf, FuzzyDrive selectedDrive)
        {
            // Create a specifier that can be viewed as a target for a desired TotalDriveCount
            var specifier = new SystemSpecifier(boundPlatform).WithDriveSize(selectedDrive.RawMarketingCapacity_GB);

            // external shelf needs to be there.  We sent in a null shelf case to force the build of an aggregate with no disk shelves
            if (externalShelf != null) { specifier = specifier.AndShelfName(externalShelf.ShelfName); }
            specifier.BuildOptions = buildOptions;

            return specifier;
        }
        #endregion
    }
}
