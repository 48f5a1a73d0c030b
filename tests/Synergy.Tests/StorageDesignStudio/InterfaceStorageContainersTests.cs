using System.Runtime.Serialization;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers;
using Xunit;

namespace GaldaLor.Synergy.Tests.StorageDesignStudio
{
    // Model parts cannot be constructed under Mono (their base class uses WeakEventManager), so
    // they are made uninitialized and linked through their setters.
    public class InterfaceStorageContainersTests
    {
        private static T Uninitialized<T>()
        {
            return (T)FormatterServices.GetUninitializedObject(typeof(T));
        }

        // The add command with an empty text box leaves the volume unmounted; typed text is
        // stored with one trailing slash.
        [Fact]
        public void AddingAnEmptyJunctionPathLeavesTheVolumeUnmounted()
        {
            var node = Uninitialized<Controller>();
            node.StorageSystem = Uninitialized<StorageSystem>();
            var aggregate = Uninitialized<Aggregate>();
            aggregate.Controller = node;
            var volume = Uninitialized<Volume>();
            volume.Aggregate = aggregate;
            var viewModel = new VolumeJunctionPathViewModel(volume, null);

            viewModel.AddJunctionPathCommand.Execute(null);
            Assert.Null(volume.JunctionPath);

            viewModel.AddJunctionPathString = " /vol1/ ";
            viewModel.AddJunctionPathCommand.Execute(null);
            Assert.Equal("vol1/", volume.JunctionPath);
        }
    }
}
