/*
 * Links one LIF to one Portset as a relation object belonging to a scenario. Each setter raises an
 * extended change notification carrying the old value only when the new value differs.
 */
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
      set { var originalValue = lif; lif = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("Lif", originalValue); }
    }

    public Portset Portset {
      get { return portset; }
      set { var originalValue = portset; portset = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("Portset", originalValue); }
    }

    /// <summary>
    /// Both ends are cleared before the base deletion runs, so listeners see the link detach first.
    /// </summary>
    public override void Delete() {
      Lif = null;
      Portset = null;
      base.Delete();
    }
  }
}
