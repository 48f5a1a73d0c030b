using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Data;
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
    }
}
