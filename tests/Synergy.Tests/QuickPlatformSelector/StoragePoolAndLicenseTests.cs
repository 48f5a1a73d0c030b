/*
 * Checks the quick platform selector's view models against fake inputs.
 * DeterminesTheStoragePoolSize works out the NAS and SAN pool sizes from capacity, SAN share and
 * reserves, and recomputes when told a property changed. CorrectsLicenseOptions enables and
 * unticks licence options by the SAN share and greys all of them when no operating system is
 * chosen. SelectDiskViewModel drops the published shelf and operating system whenever the drive
 * changes.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.QuickPlatformSelector.Model;
using GaldaLor.Synergy.QuickPlatformSelector.ViewModel;
using Xunit;

namespace GaldaLor.Synergy.Tests.QuickPlatformSelector
{
    public class StoragePoolAndLicenseTests
    {
        [Fact]
        public void PoolSizeAddsTheReservesToTheNasAndSanSharesAndFollowsChanges()
        {
            // Ten TiB with a 30% SAN share, a 20% snapshot reserve and a full fractional reserve.
            var inputs = new FakeInputs { RequestedCapacity = 10, RequestedCapacityUnits = "TiB", SANPercent = 30, SnapshotReservePercent = 20, FractionalReservePercent = 100 };
            var pool = new DeterminesTheStoragePoolSize();
            var changed = new List<string>();
            pool.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            // One fake plays both the capacity and the options input.
            pool.BindEvents(inputs, inputs);

            // NAS 7 / (1 - 0.2) = 8.75; SAN 3 + 3 (fractional) + 0.75 (snapshot) = 6.75.
            Assert.Equal(8.75m, pool.NASPoolRequirement.Value);
            Assert.Equal(6.75m, pool.SANPoolRequirement.Value);
            // The pool is the sum of the two shares: 8.75 + 6.75 = 15.5.
            Assert.Equal(15.5m, pool.StoragePoolRequirement.Value);

            changed.Clear();
            inputs.SANPercent = 0;
            inputs.Raise("SANPercent");
            // With no SAN share everything is NAS: 10 / 0.8 = 12.5.
            Assert.Equal(12.5m, pool.StoragePoolRequirement.Value);
            Assert.Contains("StoragePoolRequirement", changed);

            // 1 TB is 10^12 bytes, about 0.909 TiB.
            inputs.RequestedCapacityUnits = "TB";
            inputs.SnapshotReservePercent = 0;
            inputs.Raise("RequestedCapacityUnits");
            // With no reserves the pool is just the capacity: 10 × 10^12 / 2^40 ≈ 9.094947 TiB.
            Assert.Equal(9.094947m, decimal.Round(pool.StoragePoolRequirement.Value, 6));
        }

        [Fact]
        public void LicensesFollowTheSanShareAndTheOperatingSystem()
        {
            // A 100% SAN share, with the other fake carrying an operating system so the options
            // stay active.
            var inputs = new FakeInputs { SANPercent = 100 };
            var disks = new FakeInputs { Selections = new DiskShelfAndOperatingSystemSelections { SelectedOperatingSystem = "8.1" } };
            var licenses = new SelectLicensesViewModel();
            // Both options are ticked before binding, so the test shows which ticks the binding
            // clears.
            licenses.Single(l => l.Identifier == "nfs").IsChecked = true;
            licenses.Single(l => l.Identifier == "fcp").IsChecked = true;

            // The last input is not needed for these options, so null is passed.
            new CorrectsLicenseOptions().BindEvents(inputs, licenses, disks, null);

            var nfs = licenses.Single(l => l.Identifier == "nfs");
            var fcp = licenses.Single(l => l.Identifier == "fcp");
            // At 100% SAN the NAS option is greyed and loses its tick, while the SAN option keeps
            // both.
            Assert.False(nfs.IsEnabled);
            Assert.False(nfs.IsChecked);
            Assert.True(fcp.IsEnabled);
            Assert.True(fcp.IsChecked);

            inputs.SANPercent = 0;
            inputs.Raise("SANPercent");
            Assert.True(nfs.IsEnabled);
            Assert.False(fcp.IsEnabled);
            // At 0% SAN the roles swap: the SAN option is greyed and unticked.
            Assert.False(fcp.IsChecked);
            Assert.All(licenses.Where(l => l.Identifier.StartsWith("snap")), l => Assert.True(l.IsEnabled));

            // Without an operating system every option is greyed but keeps its tick.
            licenses.Single(l => l.Identifier == "snapmirror").IsChecked = true;
            disks.Selections = new DiskShelfAndOperatingSystemSelections();
            // A change to any other property is ignored, so the options stay as they were.
            disks.Raise("SomethingElse");
            Assert.True(licenses.Single(l => l.Identifier == "snapmirror").IsEnabled);
            disks.Raise("Selections");
            Assert.All(licenses, l => Assert.False(l.IsEnabled));
            Assert.True(licenses.Single(l => l.Identifier == "snapmirror").IsChecked);
        }

        [Fact]
        public void ChangingTheDrivePublishesNoOldShelfOrOperatingSystem()
        {
            var disks = new SelectDiskViewModel();
            // A known drive is picked by capacity and type so it can be chosen again later in the
            // test.
            var sata2TB = disks.Drives.Single(d => d.FuzzyDrive != null && d.FuzzyDrive.RawMarketingCapacity_GB == 2000 && d.FuzzyDrive.DriveType == GaldaLor.Synergy.CommonMath.DriveType.SATA);
            disks.SelectedDrive = sata2TB;
            disks.SelectedShelf = disks.Shelves.Single(s => s.FuzzyShelf != null && s.FuzzyShelf.Name == "DS4243");
            disks.SelectedOperatingSystem = "8.1.2 7-Mode";
            // The published selections follow each choice as it is made.
            Assert.Equal("DS4243", disks.Selections.SelectedShelf.Name);

            // Any other real drive is enough to trigger the reset.
            disks.SelectedDrive = disks.Drives.First(d => d.FuzzyDrive != null && d != sata2TB);
            Assert.Equal(disks.SelectedDrive.FuzzyDrive, disks.Selections.SelectedDrive);
            // The shelf goes to null but the operating system goes to an empty string.
            Assert.Null(disks.Selections.SelectedShelf);
            Assert.Equal(string.Empty, disks.Selections.SelectedOperatingSystem);

            disks.SelectedDrive = sata2TB;
            disks.SelectedShelf = disks.Shelves.Single(s => s.FuzzyShelf != null && s.FuzzyShelf.Name == "DS4243");
            disks.SelectedOperatingSystem = "8.1.2 7-Mode";
            // The entry with no drive behind it clears the drive from the selections as well.
            disks.SelectedDrive = disks.Drives.Single(d => d.FuzzyDrive == null);
            Assert.Null(disks.Selections.SelectedDrive);
            Assert.Null(disks.Selections.SelectedShelf);
            Assert.Equal(string.Empty, disks.Selections.SelectedOperatingSystem);
        }
    }
}
