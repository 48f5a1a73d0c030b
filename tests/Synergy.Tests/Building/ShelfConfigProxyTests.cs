/*
 * Tests shelf configuration proxies taken from the catalogue: the mapping that a bound platform
 * builds from its compatible shelves and supported drives, and a proxy's value equality, hash and
 * description for a shelf holding a mix of drive counts. Both tests read rows through
 * LazyDataManagerLoader.DataManager.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Building;
using Xunit;

namespace GaldaLor.Synergy.Tests.Building
{
    public class ShelfConfigProxyTests
    {
        [Fact]
        public void APlatformOffersOneProxyPerSupportedDriveForEachCompatibleShelf()
        {
            var platform = LazyDataManagerLoader.DataManager.PlatformModel["FAS3240 HA"].VersionedSelves["8.2 7-Mode"];
            var mapping = platform.CreateShelfConfigProxyMapping();
            var compatibility = new StorageSystemCompatibilityInformation(platform);

            // Both key lists are sorted before comparing, so the mapping's order is ignored; it
            // must have exactly one key for each supported external shelf name.
            Assert.Equal(compatibility.SupportedExternalShelves.Select(s => s.ShelfName).OrderBy(n => n), mapping.Keys.OrderBy(n => n));
            foreach (var shelf in compatibility.SupportedExternalShelves)
            {
                var proxies = mapping[shelf.ShelfName];
                Assert.All(proxies, p => Assert.Same(shelf, p.ShelfRow));
                // Proxies holding a single drive type must cover exactly the drives the shelf
                // supports; proxies with more than one drive row are left out of this check.
                Assert.Equal(compatibility.SupportedDrivesByShelf[shelf].OrderBy(d => d.DriveId),
                             proxies.Where(p => p.DriveRow.Count() == 1).Select(p => p.DriveRow.Single().Item1).OrderBy(d => d.DriveId));
                // A single-drive proxy fills the whole shelf, so its count is the shelf's
                // TotalDriveCount.
                Assert.All(proxies.Where(p => p.DriveRow.Count() == 1), p => Assert.Equal(shelf.TotalDriveCount, p.DriveRow.Single().Item2));
            }
        }

        [Fact]
        public void ProxiesAreEqualForTheSameShelfAndDriveMixInAnyOrder()
        {
            var catalogue = LazyDataManagerLoader.DataManager;
            var shelf = catalogue.Shelf.FindByShelfName("DS4246");
            var a = catalogue.Drive.First();
            var b = catalogue.Drive.Skip(1).First();

            var mixed = new ShelfConfigProxy(new[] { Tuple.Create(a, 12), Tuple.Create(b, 12) }, shelf);
            // The same pairs are given in reverse order and as a List, so equality and the hash
            // must not depend on order or on the collection type.
            var sameMix = new ShelfConfigProxy(new[] { Tuple.Create(b, 12), Tuple.Create(a, 12) }.ToList(), shelf);
            var otherCount = new ShelfConfigProxy(new[] { Tuple.Create(a, 12), Tuple.Create(b, 10) }, shelf);

            Assert.Equal(mixed, sameMix);
            Assert.Equal(mixed.GetHashCode(), sameMix.GetHashCode());
            Assert.NotEqual(mixed, otherCount);
            // The one-drive constructor is equal to a one-pair mix that uses the shelf's full
            // drive count.
            Assert.Equal(new ShelfConfigProxy(a, shelf), new ShelfConfigProxy(new[] { Tuple.Create(a, shelf.TotalDriveCount) }, shelf));
            Assert.Equal(string.Format("12 x {0} + 12 x {1}", a.GetDriveDisplayName(true), b.GetDriveDisplayName(true)), mixed.Description);
        }
    }
}
