/*
 * Groups physical block ports and LIFs into a failover group through mapping relationships whose
 * Mapping is this group. Two lazily built indexes find those links. Deleting the group first
 * deletes every link.
 */
namespace GaldaLor.Synergy.Model.Things
{
  using System;
  using GaldaLor.Synergy.Core.ModelSupport;

  [Serializable]
  public class LIFFailoverGroup : BelongsToScenario, IWantToRegisterIndexes
  {
    /// <summary>
    /// These fields are not serialized and are set only by DeclareIndexes, so PortMappings and
    /// LifMappings throw until it has run.
    /// </summary>
    [NonSerialized]
    Lazy<INotifiableCollection<MappingRelationship>> portMappings;

    [NonSerialized]
    Lazy<INotifiableCollection<MappingRelationship>> lifMappings;

    public string Name { get; set; }

    public INotifiableCollection<MappingRelationship> PortMappings
    {
      get
      {
        return portMappings.Value;
      }
    }

    public INotifiableCollection<MappingRelationship> LifMappings
    {
      get
      {
        return lifMappings.Value;
      }
    }

    void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
    {
      // Both indexes match on the same Mapping and differ only by the type of Mapped, so each
      // relationship falls into at most one of them.
      portMappings = registry.DeclareIndex<MappingRelationship>(this,
          (portBelongsToLifFailoverGroup) =>
          {
            return portBelongsToLifFailoverGroup.Mapping == this && portBelongsToLifFailoverGroup.Mapped is PhysicalBlockPort;
          });

      lifMappings = registry.DeclareIndex<MappingRelationship>(this,
        (lifBelongsToLifFailoverGroup) =>
        {
          return lifBelongsToLifFailoverGroup.Mapping == this && lifBelongsToLifFailoverGroup.Mapped is LIF;
        });
    }

    public void Clear()
    {
      this.PortMappings.DeleteAll();
      this.LifMappings.DeleteAll();
    }

    /// <summary>
    /// Clear runs before base.Delete so that no mapping still points at the group once it is
    /// deleted.
    /// </summary>
    public override void Delete()
    {
      this.Clear();
      base.Delete();
    }
  }
}
