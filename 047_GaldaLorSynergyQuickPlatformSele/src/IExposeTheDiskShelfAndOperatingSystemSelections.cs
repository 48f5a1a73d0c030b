using System.ComponentModel;
using GaldaLor.Synergy.QuickPlatformSelector.Model;

namespace GaldaLor.Synergy.QuickPlatformSelector.ViewModel
{
  /// <summary>
  /// Expose what we've been given by overriding software technology and/or shelves.
  /// </summary>
  public interface IExposeTheDiskShelfAndOperatingSystemSelections : INotifyPropertyChanged
  {
    /// <summary>
    /// The selections we're exposing.
    /// </summary>
    DiskShelfAndOperatingSystemSelections Selections { get; }
  }
}
