/*
 * Exposes a volume's snapshot auto-delete settings to UI binding by name. Each indexer read builds
 * a new shim over the volume's SnapshotAutoDeleteSettings, or over its Options for try_first, so
 * no setting value is held in the view model itself. Keys it does not recognise throw
 * ArgumentOutOfRangeException.
 */
using System;
using GaldaLor.Synergy.Model.Validation;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    /// <summary>
    /// Use <see cref="OptionDictionaryBoolShim"/>, <see cref="OptionDictionaryStringShim"/>, and <see cref="OptionDictionarySelectionShim"/> to implement simple UI bindings for <see cref="Volume"/> snapshot auto-delete settings.
    /// </summary>
    public class VolumeAutoDeleteViewModel
    {
        /// <summary>
        /// Every indexer read goes through this volume, so a setting changed on it shows up in the
        /// shim returned by the next read.
        /// </summary>
        private readonly Volume volume;
        /// <summary>
        /// Provides an indexer that looks up settings by name for the wrapped <see cref="Volume"/>.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public object this[string key]
        {
            get
            {
                var autoDelete = volume.SnapshotAutoDeleteSettings;

                // note that these values are not at all intelligently defaulted
                Func<string, string, object> makeEnum = (defaultValue, values) => 
                    new OptionDictionarySelectionShim(autoDelete, key, defaultValue, values.Split('|'));
                
                // The key picks the shim type and is also passed as the option name. For example,
                // "commitment" is split on '|' into the choices try, disrupt and destroy, and
                // defaults to try.
                switch (key)
                {
                    case "state":
                        return new OptionDictionaryBoolShim(autoDelete, key);

                    case "commitment":
                        return makeEnum("try", "try|disrupt|destroy");

                    case "trigger":
                        return makeEnum("volume", "volume|snap_reserve|space_reserve");

                    case "delete_order":
                        return makeEnum("oldest_first", "oldest_first|newest_first");

                    case "defer_delete":
                        return makeEnum("none", "scheduled|user_created|prefix|none");

                    case "destroy_list":
                        return makeEnum("none", "lun_clone|vol_clone|cifs_share|none");

                    case "prefix":
                        return new OptionDictionaryStringShim(autoDelete, key, string.Empty);

                    case "target_free_space":
                        return new OptionDictionaryStringShim(autoDelete, key, default(string));

                    case "try_first":
                        // Unlike the other keys, this reads volume.Options rather than the
                        // auto-delete dictionary, and the auto-grow view model binds the same
                        // option with the two values in the opposite order.
                        return new OptionDictionaryBoolShim(volume.Options, key, "volume_grow", "snap_delete");
                        
                    default:
                        throw new ArgumentOutOfRangeException(key);
                }
            }
        }

        public VolumeAutoDeleteViewModel(Volume volume)
        {
            this.volume = volume;
        }

        public Volume Volume
        {
            get { return volume; }
        }
    }
}
