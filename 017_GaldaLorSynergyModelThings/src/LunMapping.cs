/*
 * Records a mapping of a Lun to an IGroup at a numeric address, as a serializable scenario member
 * whose deletion drops both links first.
 */
using System;

namespace GaldaLor.Synergy.Model.Things {
  [Serializable]
  public class LunMapping : BelongsToScenario {
    public Lun Lun { get; set; }

    public IGroup IGroup { get; set; }

    public int Address { get; set; }

    public LunMapping() {
      // A new mapping holds address -1 until another value is set, and ToString prints that value
      // unchanged.
      this.Address = -1;
    }

    public override void Delete() {
      this.Lun = null;
      this.IGroup = null;
      base.Delete();
    }

    public override string ToString() {
      return string.Format("map {0} to {1} at address {2}", this.Lun, this.IGroup, this.Address);
    }

  }
}
