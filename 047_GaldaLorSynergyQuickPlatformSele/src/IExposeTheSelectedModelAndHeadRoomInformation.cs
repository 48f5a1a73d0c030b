using System.ComponentModel;
using GaldaLor.Synergy.QuickPlatformSelector.Model;

namespace GaldaLor.Synergy.QuickPlatformSelector.ViewModel
{
  /// <summary>
  /// Expose the platform we just selected along with headroom information.
  /// </summary>
  public interface IExposeTheSelectedModelAndHeadRoomInformation : INotifyPropertyChanged
  {
    /// <summary>
    /// The selected platform together with its headroom information.
    /// </summary>
    ModelAndHeadRoomInformation Platform { get; }
  }
}
