using System.ComponentModel;

namespace GaldaLor.Synergy.QuickPlatformSelector.ViewModel
{
  /// <summary>
  /// Expose the input options used in analysis.
  /// </summary>
  public interface IExposeTheCapacityRequirementOptions : INotifyPropertyChanged
  {
    /// <summary>
    /// What snapshot reserve percent to expose.
    /// </summary>
    decimal SnapshotReservePercent { get; }

    /// <summary>
    /// What fractional reserve percent to expose.
    /// </summary>
    decimal FractionalReservePercent { get; }

    /// <summary>
    /// What deduplication savings to expose.
    /// </summary>
    decimal DeduplicationSavingsPercent { get; }
  }
}
