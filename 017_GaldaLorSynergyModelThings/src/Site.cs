/*
 * Represents a site whose members are found by an index over IBelongToSite objects whose Site is
 * this instance. It serializes its state through SerializationAssistant by way of the
 * ISerializable hooks.
 */
namespace GaldaLor.Synergy.Model.Things
{
  using System;
  using System.Runtime.Serialization;
  using GaldaLor.Synergy.Core.ModelSupport;
  using GaldaLor.Synergy.Core.ModelSupport.Serialization;

  [Serializable]
  public class Site : BelongsToScenario, IWantToRegisterIndexes, IAdjustMyDeserialization, ISerializable
  {
    /// <summary>
    /// Not serialized and rebuilt only when DeclareIndexes runs, so Members throws until then.
    /// </summary>
    [NonSerialized]
    Lazy<INotifiableCollection<IBelongToSite>> members;

    public string Name { get; set; }

    public Site()
    {
    }

    public INotifiableCollection<IBelongToSite> Members
    {
      get
      {
        return members.Value;
      }
    }

    void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
    {
      members = registry.DeclareIndex<IBelongToSite>(this,
          m =>
          {
            return m.Site == this;
          });
    }


    /// <summary>
    /// Left empty, so no serialized entries are adjusted on load.
    /// </summary>
    public void AdjustDeserialization(IAdjustSerializationEntries assistant)
    {
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
      SerializationAssistant.GetObjectData(this, info, context);
    }

    /// <summary>
    /// Deserialization constructor that ISerializable needs; it passes the stored entries to
    /// SerializationAssistant, the counterpart of GetObjectData.
    /// </summary>
    protected Site(SerializationInfo info, StreamingContext context)
    {
      SerializationAssistant.SetObjectData(this, info, context);
    }
  }
}
