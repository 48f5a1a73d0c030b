using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.QuickPlatformSelector.Model;

namespace GaldaLor.Synergy.QuickPlatformSelector.ViewModel
{
  /// <summary>
  /// Calculate the storage pool size required to satisfy our needs.
  /// </summary>
  public interface IExposeTheStoragePoolRequirement : System.ComponentModel.INotifyPropertyChanged
  {
    /// <summary>
    /// Size of the storage pool required to satisfy our needs.
    /// </summary>
    TiB StoragePoolRequirement { get; }

    /// <summary>
    /// Size of the NAS storage pool required to satisfy our needs.
    /// </summary>
    TiB NASPoolRequirement { get; }

    /// <summary>
    /// Size of the SAN storage pool required to satisfy our needs.
    /// </summary>
    TiB SANPoolRequirement { get; }
  }
}
