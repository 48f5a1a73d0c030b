/*
 * Links one scenario object, Mapped, to another, Mapping, and clears both ends before the base
 * delete.
 */
namespace GaldaLor.Synergy.Model.Things
{
  using System;

  [Serializable]
  public class MappingRelationship : BelongsToScenario
  {
    public BelongsToScenario Mapped { get; set; }

    public BelongsToScenario Mapping { get; set; }

    public override void Delete()
    {
      this.Mapped = null;
      this.Mapping = null;
      base.Delete();
    }
  }
}
