/*
 * Lets a caller-supplied callback turn into a pending cancellation during a load.
 */
using System;
using System.ComponentModel;
using GaldaLor.Synergy.Asup.Fetch;
using GaldaLor.Synergy.Core.ModelSupport.Json;

namespace GaldaLor.Synergy.Asup.Wrangler
{
  public partial class LoadsAsupSectionsFromIntranetRepository : Component, ILoadAsupSections, IWantToKnowWhetherToCancel
  {
    public Func<bool> TellsMeWhetherToCancel { get; set; }

    private void CancelIfCallbackTellsUsTo()
    {
      // With no callback set, nothing is cancelled here; Cancel only ever sets the flag.
      if (null != TellsMeWhetherToCancel && TellsMeWhetherToCancel())
      {
        Cancel();
      }
    }
  }
}
