using System.Runtime.Serialization;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Navigation;
using Xunit;

namespace GaldaLor.Synergy.Tests.StorageDesignStudio
{
    // "Open in editor" from a validation message: EditorFinder picks the editor whose constructor
    // takes the model part (directly or wrapped in EditorArgumentAndContext) and whose
    // [EditorKeys] hold every key asked for. Model parts cannot be constructed under Mono (their
    // base class uses WeakEventManager), so they are made uninitialized: the finder only reads
    // their type. Editors here are plain classes, since real editors are WPF view models.
    public class InterfaceEditorFinderTests
    {
        [EditorKeys("Options", "Snapshots")]
        private class VolumeOptionsEditor
        {
            public VolumeOptionsEditor(Volume volume) { }
        }

        [EditorKeys("Sizing")]
        private class VolumeSizingEditor
        {
            public VolumeSizingEditor(EditorArgumentAndContext<Volume> argument) { }
        }

        [EditorKeys("Hidden")]
        [EditorIsHiddenFromFinder]
        private class HiddenVolumeEditor
        {
            public HiddenVolumeEditor(Volume volume) { }
        }

        private static T Uninitialized<T>()
        {
            return (T)FormatterServices.GetUninitializedObject(typeof(T));
        }

        [Fact]
        public void FindsTheEditorForAModelPartByItsKeys()
        {
            var finder = new EditorFinder(typeof(VolumeOptionsEditor), typeof(VolumeSizingEditor), typeof(HiddenVolumeEditor));
            var volume = Uninitialized<Volume>();

            Assert.True(finder.Contains(volume, "Options"));
            Assert.True(finder.Contains(volume, "Sizing"));
            Assert.False(finder.Contains(volume, "Options", "Sizing"));
            Assert.False(finder.Contains(Uninitialized<Aggregate>()));
        }

        [Fact]
        public void EditorsHiddenFromTheFinderAreNeverChosen()
        {
            var finder = new EditorFinder(typeof(HiddenVolumeEditor));

            Assert.False(finder.Contains(Uninitialized<Volume>(), "Hidden"));
            Assert.False(finder.Contains(Uninitialized<Volume>()));
        }
    }
}
