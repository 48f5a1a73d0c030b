using System;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Validation;
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers {
  /// <summary>
  /// Use <see cref="OptionDictionaryBoolShim"/> and <see cref="OptionDictionarySizeAndCapacityShim"/> to implement simple UI bindings for <see cref="Volume"/> auto-grow settings.
  /// </summary>
  [AutoNotifyPropertyChanged]
  public class VolumeAutoGrowViewModel {
    /// <summary>
    /// The settings shims read and write this volume, so the view model holds no copy of its own.
    /// </summary>
    private readonly Volume volume;

    public Volume Volume {
      get {
        return volume;
      }
    }

    /// <summary>
    /// Provides an indexer that looks up settings by name for the wrapped <see cref="Volume" />.
    /// Numeric settings are expressed in bytes.
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public object this[string key] {
      get {
        OptionDictionary autoGrow = volume.AutoGrowSettings;
        switch (key) {
          case "try_first":
            // This key lives in the volume's general options and is shared with the auto-delete
            // page. The two values are passed in the reverse order from that page, so this check
            // box means something different there.
            return new OptionDictionaryBoolShim(volume.Options, key, "snap_delete", "volume_grow");
          case "state":
            return new OptionDictionaryBoolShim(autoGrow, key);
          // Both size keys use hyphens, while the auto-delete keys use underscores. Bindings must
          // use the exact spelling.
          case "increment-size":
            return new OptionDictionarySizeAndCapacityShim(autoGrow, key);
          case "maximum-size":
            return new OptionDictionarySizeAndCapacityShim(autoGrow, key);
          default:
            // An unknown key throws instead of giving a null binding.
            throw new ArgumentOutOfRangeException(key);
        }
      }
    }

    public VolumeAutoGrowViewModel(Volume volume) {
      this.volume = volume;
    }
  }
}
