using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves;
using Xunit;

namespace GaldaLor.Synergy.Tests.StorageDesignStudio
{
    public class InterfaceDiskShelvesTests
    {
        // A shelf group's drive-model list (PhysicalShelfGroup) is sorted with this comparer: the
        // "empty"/"mixed" entries come first, then the catalogue's drives by capacity.
        [Fact]
        public void DriveChoicesSortTextEntriesFirstThenDrivesBySize()
        {
            var drives = LazyDataManagerLoader.DataManager.Drive
                .GroupBy(d => (int)d.MarketingCapacity_GB).Select(g => g.First())
                .OrderBy(d => d.MarketingCapacity_GB).Take(2).ToList();
            var choices = new List<object> { drives[1], "mixed", drives[0], "empty" };

            choices.Sort(new ComparesPossibleDriveSelections());

            Assert.Equal(new object[] { "empty", "mixed", drives[0], drives[1] }, choices);
        }

        // Unset choices (null) can appear more than once: they compare equal to each other and
        // sort ahead of everything else.
        [Fact]
        public void DriveChoicesSortSeveralUnsetEntriesFirst()
        {
            IComparer<object> comparer = new ComparesPossibleDriveSelections();
            var choices = new List<object>();
            for (var i = 0; i < 20; i++)
                choices.Add(i % 4 == 0 ? "mixed" : null);

            choices.Sort(comparer);

            Assert.Equal(0, comparer.Compare(null, null));
            Assert.Equal(15, choices.TakeWhile(c => c == null).Count());
            Assert.All(choices.Skip(15), c => Assert.Equal("mixed", c));
        }

        // Shelf groups are split by pool (PoolShelfGroupsEditor): a shelf whose drives all sit in
        // pool 0 or all in pool 1 belongs to that pool; anything else counts as mixed.
        [Fact]
        public void AShelfsPoolIsItsDrivesOnlyPoolElseMixed()
        {
            Assert.Equal(1, new[] { 1, 1 }.GetEffectivePool());
            Assert.Equal(0, new int[0].GetEffectivePool());
            Assert.Equal(int.MinValue, new[] { 0, 1 }.GetEffectivePool());
            Assert.Equal(int.MinValue, new[] { 2, 2 }.GetEffectivePool());
        }

        // The shelf list's row (ShelfAndSupportedDrives): once the system's drives are assigned to
        // it, the row announces them and Add Shelf becomes enabled.
        [Fact]
        public void AssigningDrivesToAShelfRowEnablesAddShelf()
        {
            var catalogue = LazyDataManagerLoader.DataManager;
            var shelf = catalogue.Shelf.FindByShelfName("DS4243");
            var row = new ShelfAndSupportedDrives("DS4243", null);
            var announced = new List<string>();
            row.PropertyChanged += (sender, e) => announced.Add(e.PropertyName);

            row.AssignSupportedDrives(new Dictionary<string, ObservableCollection<ShelfConfigProxy>>
            {
                { "DS4243", new ObservableCollection<ShelfConfigProxy> { new ShelfConfigProxy(catalogue.Drive.First(), shelf) } }
            });

            Assert.Contains("SupportedDrives", announced);
            Assert.True(row.AddShelfCommand.CanExecute(null));
        }
    }
}
