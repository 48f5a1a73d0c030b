/*
 * Exposes the current license option selections as a sequence, with changes reported through
 * property-change notifications.
 */
using System.Collections.Generic;
using System.ComponentModel;
using GaldaLor.Synergy.QuickPlatformSelector.Model;

namespace GaldaLor.Synergy.QuickPlatformSelector.ViewModel
{
  public interface IExposeSelectedLicenses : INotifyPropertyChanged
  {
    IEnumerable<LicenseOptionSelection> LicenseOptionSelections { get; }
  }
}
