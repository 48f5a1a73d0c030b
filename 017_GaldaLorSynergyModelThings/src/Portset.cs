/*
 * A serializable scenario-owned model object records a port set's name, controller, IGroup and
 * type; its ports and LIFs are linked through separate mapping objects that are reached by
 * indexes. DeclareIndexes must run before PortMappings or LifMappings are read, because the lazy
 * fields behind them are assigned only there and are excluded from serialization. Delete removes
 * every port and LIF mapping that points at this instance before the base deletion runs.
 */
using System;
using System.Collections.ObjectModel;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Things
{
  [System.Serializable]
  public class Portset : GaldaLor.Synergy.Model.Things.BelongsToScenario, GaldaLor.Synergy.Core.ModelSupport.IWantToRegisterIndexes
  {
    /// <summary>
    /// Marked NonSerialized, so after deserialization this field stays null until DeclareIndexes
    /// assigns it again, and reading PortMappings before that throws NullReferenceException.
    /// </summary>
    [NonSerialized]
    private Lazy<INotifiableCollection<PortBelongsToPortset>> portMappings;
    [NonSerialized]
    private Lazy<INotifiableCollection<LIFBelongsToPortset>> lifMappings;
    private string name;
    private IHavePortset controller;
    private IGroup iGroup;
    private GaldaLor.Synergy.Model.Things.PortsetType type;
    private System.Collections.ObjectModel.ObservableCollection<PhysicalBlockPort> ports;
    private System.Collections.ObjectModel.ObservableCollection<LIF> lIFs;

    public System.String Name
    {
      get
      {
        return this.name;
      }
      set
      {
        this.name = value;
      }
    }

    public GaldaLor.Synergy.Model.Things.IHavePortset Controller
    {
      get
      {
        return this.controller;
      }
      set
      {
        var originalValue = this.controller;
        this.controller = value;
        // A change notification carrying the previous value is raised only when the new value
        // differs; Name and IGroup raise none.
        if (!Equals(originalValue, value)) OnExtendedPropertyChanged("Controller", originalValue);
      }
    }

    public GaldaLor.Synergy.Model.Things.IGroup IGroup
    {
      get
      {
        return this.iGroup;
      }
      set
      {
        this.iGroup = value;
      }
    }

    public GaldaLor.Synergy.Model.Things.PortsetType Type
    {
      get
      {
        return this.type;
      }
      set
      {
        var originalValue = this.type;
        this.type = value;
        if (!Equals(originalValue, value)) OnExtendedPropertyChanged("Type", originalValue);
      }
    }

    [Obsolete("use Portmappings")]
    public System.Collections.ObjectModel.ObservableCollection<GaldaLor.Synergy.Model.Things.PhysicalBlockPort> Ports
    {
      get
      {
        return this.ports;
      }
      private set
      {
        this.ports = value;
      }
    }

    [Obsolete("use Lifmappings")]
    public System.Collections.ObjectModel.ObservableCollection<GaldaLor.Synergy.Model.Things.LIF> LIFs
    {
      get
      {
        return this.lIFs;
      }
      private set
      {
        this.lIFs = value;
      }
    }

    public INotifiableCollection<PortBelongsToPortset> PortMappings
    {
      get
      {
        return portMappings.Value;
      }
    }

    public INotifiableCollection<LIFBelongsToPortset> LifMappings
    {
      get
      {
        return lifMappings.Value;
      }
    }

    void GaldaLor.Synergy.Core.ModelSupport.IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
    {
      // Each index selects the mapping objects whose Portset is this exact instance; the returned
      // Lazy produces its collection when the property first reads Value.
      portMappings = registry.DeclareIndex<PortBelongsToPortset>(this, portBelongsToPortset => portBelongsToPortset.Portset == this);
      lifMappings = registry.DeclareIndex<LIFBelongsToPortset>(this, lIFBelongsToPortset => lIFBelongsToPortset.Portset == this);
    }

    public void Clear()
    {
      // Deletes every port mapping and then every LIF mapping that refers to this port set,
      // leaving the Portset itself in place.
      PortMappings.DeleteAll();
      LifMappings.DeleteAll();
    }

    public override void Delete()
    {
      // The mappings are deleted first so that no mapping object is left referring to a port set
      // that has itself been deleted.
      Clear();
      base.Delete();
    }

    public Portset() : base()
    {
    }
  }
}
