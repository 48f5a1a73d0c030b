/*
 * Walks through selection for new systems in order: list the available drives, then the shelves
 * that fit the chosen drive, then the releases for that drive and shelf, and finally resolve
 * catalogue rows for each platform. Contains finds a newly built FuzzyDrive in the list, so drives
 * compare by value rather than by reference.
 */
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using Xunit;

namespace GaldaLor.Synergy.Tests.CommonMath
{
    /// <summary>
    /// Over the product catalogue that GaldaLor.Synergy.Data ships.
    /// </summary>
    public class FuzzySelectionTests
    {
        [Fact]
        public void DriveThenShelfThenReleaseResolveToCatalogueRowsPerPlatform()
        {
            var drives = FuzzyDriveShelfAndSystemSelectionForNewSystems.GetAvailableDrives().ToList();
            var sata2TB = new FuzzyDrive { RawMarketingCapacity_GB = 2000, DriveType = DriveType.SATA };
            Assert.Contains(sata2TB, drives);
            Assert.DoesNotContain(drives, d => d.RawMarketingCapacity_GB == 144);   // past end of availability
            // The drive list comes back sorted by drive type and then by capacity.
            Assert.Equal(drives.OrderBy(d => d.DriveType).ThenBy(d => d.RawMarketingCapacity_GB), drives);

            var shelves = FuzzyDriveShelfAndSystemSelectionForNewSystems.GetAvailableShelvesGivenDriveChoice(sata2TB).ToList();
            Assert.Equal(new[] { "DS4243", "DS4246" }, shelves.Select(s => s.Name));

            var ds4246 = shelves[1];
            var releases = FuzzyDriveShelfAndSystemSelectionForNewSystems.GetAvailableOperatingSystemsGivenDriveAndShelfChoice(sata2TB, ds4246).Select(r => r.Version).ToList();
            Assert.Contains("8.1.2 7-Mode", releases);
            Assert.DoesNotContain("7.3.1", releases);

            var resolved = FuzzyDriveShelfAndSystemSelectionForNewSystems.ResolveModelInformation(sata2TB, ds4246, "8.1.2 7-Mode").ToList();
            // FAS2040HA gets the chosen drive both internally and in the external DS4246, while
            // FAS3240 HA gets no internal drive.
            var entry = resolved.Single(info => info.BoundPlatform.PlatformModel == "FAS2040HA");
            Assert.Equal("X306A", entry.InternalDrive.PartNumber);
            Assert.Equal("X306A", entry.ExternalDrive.PartNumber);
            Assert.Equal("DS4246", entry.ExternalShelf.ShelfName);
            Assert.Null(resolved.Single(info => info.BoundPlatform.PlatformModel == "FAS3240 HA").InternalDrive);

            // With no shelf chosen, the external shelf and external drive stay null but the
            // internal drive is still resolved.
            var noShelf = FuzzyDriveShelfAndSystemSelectionForNewSystems.ResolveModelInformation(sata2TB, null, "8.1.2 7-Mode")
                .Single(info => info.BoundPlatform.PlatformModel == "FAS2040HA");
            Assert.Null(noShelf.ExternalShelf);
            Assert.Null(noShelf.ExternalDrive);
            Assert.NotNull(noShelf.InternalDrive);
        }
    }
}
