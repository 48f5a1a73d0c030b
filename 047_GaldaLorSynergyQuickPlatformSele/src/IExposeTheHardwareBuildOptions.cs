using System.ComponentModel;
using GaldaLor.Synergy.CommonMath;

namespace GaldaLor.Synergy.QuickPlatformSelector.ViewModel
{
  /// <summary>
  /// Expose the options chosen to achieve balanced, unbalanced, or smallest system builds.
  /// </summary>
  public interface IExposeTheHardwareBuildOptions : INotifyPropertyChanged
  {
    /// <summary>
    /// Balanced, unbalanced, or smallest system build options.
    /// </summary>
    SystemBuildOptions BuildOptions { get; }
  }
}
