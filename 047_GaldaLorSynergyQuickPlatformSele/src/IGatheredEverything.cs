using System.ComponentModel;
using GaldaLor.Synergy.QuickPlatformSelector.Model;

namespace GaldaLor.Synergy.QuickPlatformSelector.ViewModel
{
  /// <summary>
  /// Expose the data we've gathered so far: inputs plus results.
  /// </summary>
  public interface IGatheredEverything : INotifyPropertyChanged
  {
    /// <summary>
    /// All of the user inputs and selections we need to save.
    /// </summary>
    UserInputsAndSelectionsWeNeedToSave Inputs { get; }

    /// <summary>
    /// All of the results we need to present.
    /// </summary>
    ResultsWeNeedToPresent Results { get; }
  }
}
