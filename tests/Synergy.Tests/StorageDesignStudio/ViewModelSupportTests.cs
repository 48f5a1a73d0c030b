/*
 * Checks DetermineBoundedShelfDriveCompatibility against StorageSystemCompatibilityInformation,
 * both built from the same platform row of the lazily loaded catalogue. It also checks equality in
 * BoundedShelfDriveSize and the message IPAddressValidation returns. Each test picks the first
 * catalogue platform that fits its case.
 */
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using Xunit;

namespace GaldaLor.Synergy.Tests.StorageDesignStudio
{
    public class ViewModelSupportTests
    {
        private static DM Catalogue
        {
            get { return LazyDataManagerLoader.DataManager; }
        }

        [Fact]
        public void InternalDriveSizesAreTheEmbeddedShelfsDrivesOnceEachAndNullWithoutAnEmbeddedShelf()
        {
            // First throws unless the catalogue holds a platform with embedded shelf bindings and
            // one without any.
            var withShelf = Catalogue.BoundPlatformOS.First(p => p.GetEmbeddedDriveShelfBindings().Any());
            var withoutShelf = Catalogue.BoundPlatformOS.First(p => !p.GetEmbeddedDriveShelfBindings().Any());
            var info = new StorageSystemCompatibilityInformation(withShelf);

            var sizes = DetermineBoundedShelfDriveCompatibility.GetCompatibleInternalDriveSizes(withShelf).ToList();

            // Every size must carry the very shelf row the compatibility information names as the
            // supported embedded shelf.
            Assert.All(sizes, d => Assert.Same(info.SupportedEmbeddedShelf, d.ShelfRow));
            // Both sides are ordered by DriveId, so only membership counts. Distinct makes each
            // supported drive appear once.
            Assert.Equal(info.SupportedDrivesByShelf[info.SupportedEmbeddedShelf].Distinct().OrderBy(d => d.DriveId),
                         sizes.Select(d => d.DriveRow).OrderBy(d => d.DriveId));
            // A platform with no embedded shelf gets null here, not an empty sequence.
            Assert.Null(DetermineBoundedShelfDriveCompatibility.GetCompatibleInternalDriveSizes(withoutShelf));
        }

        [Fact]
        public void TheShelfDriveMapHasEveryExternalShelfByNameWithEachSupportedDrive()
        {
            var platform = Catalogue.BoundPlatformOS.First(p => new StorageSystemCompatibilityInformation(p).SupportedExternalShelves.Any());
            var info = new StorageSystemCompatibilityInformation(platform);

            var map = DetermineBoundedShelfDriveCompatibility.CreateShelfDriveMapForStorageSystem(platform);

            // The map is keyed by shelf name, with one key per supported external shelf. Keys are
            // compared sorted.
            Assert.Equal(info.SupportedExternalShelves.Select(s => s.ShelfName).OrderBy(n => n), map.Keys.OrderBy(n => n));
            foreach (var shelf in info.SupportedExternalShelves)
            {
                Assert.All(map[shelf.ShelfName], d => Assert.Same(shelf, d.ShelfRow));
                // The entry count equals the supported-drive count for that shelf, with no
                // de-duplication.
                Assert.Equal(info.SupportedDrivesByShelf[shelf].Count(), map[shelf.ShelfName].Count);
            }
        }

        [Fact]
        public void DriveSizesThatDifferOnlyInSpeedStayTwoInASet()
        {
            // Two entries are built identically with 10m and one with 15m. The set keeps 2, so the
            // duplicate collapses while the one differing only in the last value stays.
            var set = new System.Collections.Generic.HashSet<BoundedShelfDriveSize>
            {
                new BoundedShelfDriveSize(null, 600, "SAS", 10m),
                new BoundedShelfDriveSize(null, 600, "SAS", 15m),
                new BoundedShelfDriveSize(null, 600, "SAS", 10m)
            };

            Assert.Equal(2, set.Count);
        }

        [Fact]
        public void IPAddressValidationGivesAMessageOnlyForWhatDoesNotParse()
        {
            // A parsable address yields an empty string. An octet of 256 and null both yield the
            // same message.
            Assert.Equal(string.Empty, IPAddressValidation.Validate("127.0.0.1"));
            Assert.Equal("Please enter a valid IP address", IPAddressValidation.Validate("127.0.0.256"));
            Assert.Equal("Please enter a valid IP address", IPAddressValidation.Validate(null));
        }
    }
}
