/*
 * Declares the ProvidersChanged event that CheckProviders raises after each validation pass.
 */
using System;
using GaldaLor.Synergy.Asup.Fetch;
using GaldaLor.Synergy.Asup.Parsing;

namespace GaldaLor.Synergy.Asup.Wrangler
{
  public partial class AsupSelectFoldersControl
  {
    public event EventHandler< EventArgs> ProvidersChanged;
  }
}
