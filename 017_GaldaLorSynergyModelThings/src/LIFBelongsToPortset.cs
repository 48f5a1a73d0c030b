using System;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.Model.Things {
  [AutoNotifyPropertyChanged]
  [Serializable]
  public class LIFBelongsToPortset : BelongsToScenario {

    private LIF lif;

    private Portset portset;

    public LIF Lif {
      get { return lif; }
      set { lif = value; }
    }

    public Portset Portset {
      get { return portset; }
      set { portset = value; }
    }

    /// <summary>
    /// Both ends are cleared before the base delete, so the link no longer refers to either object.
    /// </summary>
    public override void Delete() {
      Lif = null;
      Portset = null;
      base.Delete();
    }
  }
}
