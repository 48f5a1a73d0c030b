using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageWorkBench.ViewModel;
using Xunit;

namespace GaldaLor.Synergy.Tests.StorageWorkBench
{
    /// <summary>
    /// The notices the Storage Workbench waits for, which the unwoven aspect would raise. A storage
    /// system cannot be constructed under Mono (BelongsToModel listens through WeakEventManager), so
    /// it is made uninitialized, as InterfaceEditorFinderTests does with model parts: its
    /// BoundPlatformIfKnown setter only copies catalogue rows into fields.
    /// </summary>
    public class StorageWorkBenchNoticeTests
    {
        private static T Uninitialized<T>()
        {
            return (T)FormatterServices.GetUninitializedObject(typeof(T));
        }

        [Fact]
        public void APlatformChangeIsAnnouncedWithTheOldPlatformSoTheShelvesFollowIt()
        {
            // Model FAS6240 -> FAS2040: the Shelves tab rebuilds its add-shelf lists on this notice,
            // and undo restores the platform it carries.
            var catalogue = LazyDataManagerLoader.DataManager.PlatformModel;
            var fas6240 = catalogue["FAS6240 HA"].VersionedSelves["8.2 Cluster-Mode"];
            var fas2040 = catalogue["FAS2040HA"].VersionedSelves["8.1.2 7-Mode"];
            var system = Uninitialized<StorageSystem>();
            system.BoundPlatformIfKnown = fas6240;
            var notices = new List<PropertyChangedEventArgs>();
            ((INotifyPropertyChanged)system).PropertyChanged += (sender, e) => notices.Add(e);

            system.BoundPlatformIfKnown = fas2040;
            system.BoundPlatformIfKnown = fas2040;

            var notice = Assert.IsType<ExtendedPropertyChangedEventArgs>(Assert.Single(notices));
            Assert.Equal("BoundPlatformIfKnown", notice.PropertyName);
            Assert.Same(fas6240, notice.OriginalValue);
        }

        [Fact]
        public void ACardPutInASlotShowsItsNameAndCanBeDeleted()
        {
            // AssignPCICard's order; the slot's parent is uninitialized, since its constructor reads
            // the system's controllers.
            var slot = new PCICardDetailViewModel(Uninitialized<PCICardViewModel>(), 1);
            var notices = new List<string>();
            slot.PropertyChanged += (sender, e) => notices.Add(e.PropertyName);

            slot.IsOccupied = true;
            slot.PartNumber = "X1107A";
            slot.CardDescription = "Dual port 10GbE";

            Assert.True(slot.DeleteCommand.CanExecute(null));
            Assert.Contains("CardFullDescription", notices);
            Assert.Equal("X1107A-Dual port 10GbE", slot.CardFullDescription);
        }
    }
}
