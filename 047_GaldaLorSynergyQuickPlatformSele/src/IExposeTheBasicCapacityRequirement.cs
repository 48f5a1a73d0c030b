using System.ComponentModel;

namespace GaldaLor.Synergy.QuickPlatformSelector.ViewModel
{
  /// <summary>
  /// Expose the basic user input requirement for capacity.
  /// </summary>
  public interface IExposeTheBasicCapacityRequirement : INotifyPropertyChanged
  {
    /// <summary>
    /// Requested user capacity.
    /// </summary>
    int RequestedCapacity { get; }

    /// <summary>
    /// Requested user capacity units in string form: TB or TiB.
    /// </summary>
    string RequestedCapacityUnits { get; }

    /// <summary>
    /// Percent of the capacity that will be SAN.
    /// </summary>
    int SANPercent { get; }
  }
}
