/*
 * Wraps a Volume for editing: the indexer hands each option key a shim over Volume.Options, and
 * the shim kind depends on the key. Known keys get a selection shim with a default and a list of
 * allowed values, keys in VolumeConstants.BooleanOptions get a boolean shim, and all other keys
 * get a string shim. SelectedExportPolicy translates between the volume's policy and
 * DefaultExportPolicyRepresentative, and each read also refreshes the ExportPolicy name.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    using System.Collections.Generic;
    using System.Linq;

    using Core.Aspects;
    using Model.Things;
    using Model.Validation;
    using StorageDesignStudio.UILibrary.Util;
    using ViewModelSupport;

    /// <summary>
    /// This class supports editing of options and the export policy in the operational context of volumes.
    /// </summary>
    [AutoNotifyPropertyChanged]
    public class VolumeOptionsViewModel
    {
        public VolumeOptionsViewModel(Volume volume)
        {
            Volume = volume;
        }

        private Volume volume;

        public Volume Volume
        {
            get { return volume; }
            private set { volume = value; }
        }
        public IEnumerable<string> SecurityStyles
        {
            // Returns the SecurityStyles enum member names as strings.
            get { return System.Enum.GetNames(typeof(SecurityStyles)); }
        }
        public bool IsCMode
        {
            get { return Volume.IsCMode(); }
        }

        /// <summary>
        /// Determines if this volume is an infinite volume.
        /// </summary>
        public bool IsInfinteVol { get { return Volume is InfiniteVolume; } }
        public object this[string key]
        {
            get
            {
                switch (key)
                {
                    // The root key is matched before the BooleanOptions check, so it always gets
                    // the boolean shim built with the extra string argument.
                    case "root": return new OptionDictionaryBoolShim(Volume.Options, key, "\0REMOVE\0", "on");
                    case "language": return new OptionDictionarySelectionShim(Volume.Options, key, "en_US", VolumeConstants.Languages);
                    case "read_realloc": return new OptionDictionarySelectionShim(Volume.Options, key, "off", VolumeConstants.ReadReallocAndExtentValues);
                    case "extent": return new OptionDictionarySelectionShim(Volume.Options, key, "off", VolumeConstants.ReadReallocAndExtentValues);
                    case "state": return new OptionDictionarySelectionShim(Volume.Options, key, "offline", VolumeConstants.StateValues);
                    case "type": return new OptionDictionarySelectionShim(Volume.Options, key, "RW", VolumeConstants.VolTypeValues);
                    default:
                        // Keys not matched above land here, so a key absent from BooleanOptions is
                        // edited as free text.
                        if (VolumeConstants.BooleanOptions.Contains(key))
                            return new OptionDictionaryBoolShim(Volume.Options, key);
                        else return new OptionDictionaryStringShim(Volume.Options, key);
                }
            }
        }
        public object SelectedExportPolicy
        {
            get
            {
                // Every read of this getter overwrites ExportPolicy: a null policy gives
                // "default", otherwise the policy's name.
                ExportPolicy = Volume.ExportPolicy == null ? "default" : Volume.ExportPolicy.Name;
                return Volume.ExportPolicy;
            }
            set
            {
                // A DefaultExportPolicyRepresentative clears the policy to null, and any value
                // that is not an ExportPolicy also becomes null through the as cast.
                Volume.ExportPolicy = value is DefaultExportPolicyRepresentative ? null : value as ExportPolicy;
            }
        }
        private string exportPolicy;

        public string ExportPolicy
        {
            get { return exportPolicy; }
            set { exportPolicy = value; }
        }
    }
}
