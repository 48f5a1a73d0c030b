/*
 * Links a PhysicalBlockPort to a Portset as a relation object belonging to a scenario. Each setter
 * reports the previous value through an extended property-change notification, and only when the
 * new value differs.
 */
using System;
using GaldaLor.Synergy.Core.Aspects;

namespace GaldaLor.Synergy.Model.Things {
  [AutoNotifyPropertyChanged]
  [Serializable]
  public class PortBelongsToPortset : BelongsToScenario {

    private PhysicalBlockPort port;

    private Portset portset;

    public PhysicalBlockPort Port {
      get { return port; }
      set { var originalValue = port; port = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("Port", originalValue); }
    }

    public Portset Portset {
      get { return portset; }
      set { var originalValue = portset; portset = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("Portset", originalValue); }
    }

    /// <summary>
    /// Nulling both references first raises a change notification for each one that was set, before
    /// the base deletion runs.
    /// </summary>
    public override void Delete() {
      Port = null;
      Portset = null;
      base.Delete();
    }
  }
}
