#pragma warning disable 1591

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    using System;
    using System.Linq;
    
    using GaldaLor.Synergy.Model.Things;
    using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
    using GaldaLor.Synergy.Core.Aspects;
    using GaldaLor.Synergy.Core.Interfaces;
    using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
    /// <summary>
    /// This is the view model for the Snapshots tab.
    /// </summary>
    [AutoNotifyPropertyChanged]
    public class VolumeSnapshotsViewModel
    {
        /// <summary>
        /// Options are not cached; each indexer read wraps the volume's live dictionaries.
        /// </summary>
        private readonly Volume volume;

        /// <summary>
        /// Gets the underlying volume.
        /// </summary>
        public Volume Volume
        {
            get { return volume; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VolumeSnapshotsViewModel"/> class.
        /// </summary>
        /// <param name="volume">
        /// The volume.
        /// </param>
        public VolumeSnapshotsViewModel(Volume volume)
        {
            this.volume = volume;
        }

        /// <summary>
        /// Gets the value of a storage container option.
        /// </summary>
        public object this[string key]
        {
            // A new shim is returned on every read, so bindings see the current dictionary
            // contents rather than a snapshot.
            get
            {
                // The snapshot naming option is shown as a choice among the volume's naming
                // conventions and is backed by volume.Options.
                if (key == "schedsnapname")
                {
                    return new OptionDictionarySelectionShim(volume.Options, key, "ordinal", VolumeConstants.SnapshotNamingConventions);
                }
                // Listed boolean options also live in volume.Options. Every other key is read from
                // the snapshot schedule settings.
                if (VolumeConstants.BooleanOptions.Contains(key))
                {
                    // implement the option rendering as a boolean
                    return new OptionDictionaryBoolShim(volume.Options, key);
                }
                return new OptionDictionaryStringShim(volume.SnapshotScheduleSettings, key, null);
            }
        }
    }
}
#pragma warning restore 1591
