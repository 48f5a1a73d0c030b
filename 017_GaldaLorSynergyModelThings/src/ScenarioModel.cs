/*
 * Wraps an object store as a scenario model built around a single ScenarioRoot, which it finds in
 * the store or creates. The root keeps a change counter, tool usage information, the preferred
 * cabinet and lazily built filtered indexes over the stored items. The public collection
 * properties hand those indexes through. The constructor first creates the index notifier and then
 * the undo provider, which depends on it. It then locates or creates the root, and finally
 * subscribes the root's counter so that every indexed-collection change is forwarded to listeners,
 * to undo and to the count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.Model.Things
{
  public class ScenarioModel : SimpleModel, INotifyIndexedCollectionChanged
  {
    #region event wrapper that notifies on our behalf

    public event EventHandler<IndexedCollectionChangedEventArgs> IndexedCollectionChanged;

    protected void OnIndexedCollectionChanged(IndexedCollectionChangedEventArgs args)
    {
      if (IndexedCollectionChanged != null) IndexedCollectionChanged(this, args);
    }

    #endregion

    private ScenarioRoot root;
    /// <summary>
    /// Not serialized, so the constructor rebuilds it each time; every other part of the wiring
    /// subscribes to its IndexedCollectionChanged event.
    /// </summary>
    [NonSerialized] private NotifiesIndexOfChangesToObservableCollection notifier;
    [NonSerialized] private ProvidesPropertyChangeUndoForSimpleModel undoProvider;

    public Guid Identifier { get; set; }

    /// <summary>
    /// Set to ChangeCount at the end of construction, so a loaded model starts with both equal; a
    /// later difference shows index changes since then.
    /// </summary>
    public long LastChangeCount { get; set; }

    public CabinetInformation PreferredCabinet
    {
      get
      {
        return root.PreferredCabinet;
      }
      set
      {
        root.PreferredCabinet = value;
      }
    }

    /// <summary>
    /// Counts indexed-collection change events, because the constructor hooks IncrementChangeCount
    /// to every notifier event; the count lives in the serializable root and survives save and
    /// load.
    /// </summary>
    public long ChangeCount { get { return root.ChangeCount; } }

    public IProvideUndo UndoProvider { get { return undoProvider; } }

    public INotifiableCollection<StorageSystem> StorageSystems { get { return root.StorageSystems; } }
    public INotifiableCollection<Cluster> Clusters { get { return root.Clusters; } }
    public INotifiableCollection<Requirement> Requirements { get { return root.Requirements; } }
    public INotifiableCollection<Host> Hosts { get { return root.Hosts; } }
    public INotifiableCollection<Switch> Switches { get { return root.Switches; } }
    public INotifiableCollection<Site> Sites { get { return root.Sites; } }
    public ToolUsageInformation ToolUsageInformation { get { return root.ToolUsageInformation; } }
    public INotifiableCollection<PreservedToolState> PreservedToolStates { get { return root.PreservedToolStates; } }

    [Obsolete("Please filter the StorageSystems index.")]
    public INotifiableCollection<StorageSystem> UnClusteredClusterModeSystems { get { return root.UnClusteredClusterModeSystems; } }

    [Obsolete("Please filter the StorageSystems index.")]
    public INotifiableCollection<StorageSystem> SevenModeSystems { get { return root.SevenModeSystems; } }

    [Obsolete("Please filter the Hosts index.")]
    public INotifiableCollection<Host> PhysicalHosts { get { return root.PhysicalHosts; } }

    public INotifiableCollection<ThirdPartyArray> ThirdPartyArrays { get { return root.ThirdPartyArrays; } }

    public ScenarioModel(IStoreObjectsForModels storage) : base(storage)
    {
      // Must run before CreateAndAttachUndoProvider, which subscribes to notifier and would
      // dereference null otherwise; handlers then run in subscription order: outside listeners,
      // undo, change count.
      CreateAndAttachIndexRegistry();
      CreateAndAttachUndoProvider();
      // SingleOrDefault gives null for a new store and throws InvalidOperationException if the
      // store holds more than one root.
      root = storage.OfType<ScenarioRoot>().SingleOrDefault();
      if (root == null)
      {
        CreateScenarioRoot();
      }
      else
      {
        // A deserialized root may lack tool usage information; in either case its Model is pointed
        // at this model instance.
        if (root.ToolUsageInformation == null)
        {
          root.ToolUsageInformation = new ToolUsageInformation(this);
        }
        root.ToolUsageInformation.Model = this;
        new FixesModelAfterDeSerialization(this).Fix();
      }
      // For example, a loaded root whose count is 42 yields ChangeCount and LastChangeCount both
      // 42.
      LastChangeCount = ChangeCount;
      // Subscribed only after root is assigned, since the handler reads the root field on every
      // event.
      notifier.IndexedCollectionChanged += (s, a) => root.IncrementChangeCount();
    }

    public void DeleteEverythingExceptRequirementsAndPreservedToolState()
    {
      // The root must survive, because every ScenarioModel property dereferences it; requirements
      // and preserved tool states are kept too, and every other BelongsToScenario item is deleted.
      Func<BelongsToScenario, bool> memberShouldBePreserved = (m) =>
        m is ScenarioRoot || m is Requirement || m is PreservedToolState;
      Func<BelongsToScenario, bool> memberShouldBeDeleted = (m) => !memberShouldBePreserved(m);
      this.OfType<BelongsToScenario>().Where(memberShouldBeDeleted).DeleteAll();
    }

    /// <summary>
    /// The index fields are not serialized, so each getter below throws NullReferenceException
    /// until DeclareIndexes has assigned its Lazy.
    /// </summary>
    [Serializable]
    [AutoNotifyPropertyChanged]
    class ScenarioRoot : BelongsToScenario, IWantToRegisterIndexes
    {
      long changeCount;
      ToolUsageInformation toolUsageInformation;
      [NonSerialized] Lazy<INotifiableCollection<StorageSystem>> storageSystems;
      [NonSerialized] Lazy<INotifiableCollection<PreservedToolState>> preservedToolStates;
      [NonSerialized] Lazy<INotifiableCollection<Requirement>> requirements;
      [NonSerialized] Lazy<INotifiableCollection<Cluster>> clusters;
      [NonSerialized] Lazy<INotifiableCollection<StorageSystem>> unclusteredClusterModeSystems;
      [NonSerialized] Lazy<INotifiableCollection<StorageSystem>> sevenModeSystems;
      [NonSerialized] Lazy<INotifiableCollection<Host>> hosts;
      [NonSerialized] Lazy<INotifiableCollection<Switch>> switches;
      [NonSerialized] Lazy<INotifiableCollection<Site>> sites;
      [NonSerialized] Lazy<INotifiableCollection<Host>> physicalHosts;
      [NonSerialized] Lazy<INotifiableCollection<ThirdPartyArray>> thirdPartyArrays;

      public ScenarioRoot(ScenarioModel model)
      {
        changeCount = 0;
        toolUsageInformation = new ToolUsageInformation(model);
      }

      public long ChangeCount { get { return changeCount; } }

      public void IncrementChangeCount()
      {
        ++changeCount;
      }

      public ToolUsageInformation ToolUsageInformation
      {
        get { return toolUsageInformation; }
        internal set { toolUsageInformation = value; }
      }

      public CabinetInformation PreferredCabinet { get; set; }

      /// <summary>
      /// Predicates that always return true admit every item of their element type, so the generic
      /// type alone decides what such an index holds.
      /// </summary>
      static Predicate<StorageSystem> hasSystems = (system) => true;
      static Predicate<PreservedToolState> hasToolStates = (toolState) => true;
      static Predicate<Requirement> hasRequirements = (req) => true;
      static Predicate<Cluster> hasClusters = (cluster) => true;
      static Predicate<Host> hasHosts = (host) => true;
      static Predicate<Switch> hasSwitches = (swch) => true;
      static Predicate<Site> hasSites = (site) => true;
      /// <summary>
      /// Clustered C-mode systems match neither this nor sevenModeSystemCriteria: IsCMode true with
      /// a Cluster set fails both tests.
      /// </summary>
      static Predicate<StorageSystem> unclusteredClusterModeSystemCriteria = (system) => system.IsCMode && system.Cluster == null;
      static Predicate<StorageSystem> sevenModeSystemCriteria = (system) => !system.IsCMode;
      /// <summary>
      /// Selects hosts whose Type is PHYSICAL; other host types appear only in the Hosts index.
      /// </summary>
      static Predicate<Host> physicalHostCriteria = (host) => host.Type == Host.HostType.PHYSICAL;
      static Predicate<ThirdPartyArray> hasArrays = (array) => true;

      public INotifiableCollection<StorageSystem> StorageSystems { get { return storageSystems.Value; } }
      public INotifiableCollection<Cluster> Clusters { get { return clusters.Value; } }
      public INotifiableCollection<PreservedToolState> PreservedToolStates { get { return preservedToolStates.Value; } }
      public INotifiableCollection<Requirement> Requirements { get { return requirements.Value; } }
      public INotifiableCollection<Host> Hosts { get { return hosts.Value; } }
      public INotifiableCollection<Switch> Switches { get { return switches.Value; } }
      public INotifiableCollection<Site> Sites { get { return sites.Value; } }

      public INotifiableCollection<StorageSystem> UnClusteredClusterModeSystems { get { return unclusteredClusterModeSystems.Value; } }
      public INotifiableCollection<StorageSystem> SevenModeSystems { get { return sevenModeSystems.Value; } }
      public INotifiableCollection<Host> PhysicalHosts { get { return physicalHosts.Value; } }
      public INotifiableCollection<ThirdPartyArray> ThirdPartyArrays { get { return thirdPartyArrays.Value; } }

      /// <summary>
      /// Explicit implementation, so it is reachable only through IWantToRegisterIndexes, where the
      /// registry supplies the Lazy collections for each predicate.
      /// </summary>
      void IWantToRegisterIndexes.DeclareIndexes(IHandleIndexRegistrations registry)
      {
        storageSystems = registry.DeclareIndex(this, hasSystems);
        preservedToolStates = registry.DeclareIndex(this, hasToolStates);
        requirements = registry.DeclareIndex(this, hasRequirements);
        clusters = registry.DeclareIndex(this, hasClusters);
        hosts = registry.DeclareIndex(this, hasHosts);
        switches = registry.DeclareIndex(this, hasSwitches);
        sites = registry.DeclareIndex(this, hasSites);
        unclusteredClusterModeSystems = registry.DeclareIndex(this, unclusteredClusterModeSystemCriteria);
        sevenModeSystems = registry.DeclareIndex(this, sevenModeSystemCriteria);
        physicalHosts = registry.DeclareIndex(this, physicalHostCriteria);
        thirdPartyArrays = registry.DeclareIndex(this, hasArrays);
      }
    }

    void CreateAndAttachIndexRegistry()
    {
      IComparer<BelongsToScenario> comparer = new BelongsToScenarioComparer();
      // The same Identifier-based comparer is returned for every item type. The cast succeeds
      // because the runtime object implements IComparer<object>. The declared
      // IComparer<BelongsToScenario> only accepted the assignment through contravariance.
      MaintainsSelfRegisteredIndexes.ComparerFetcher fetcher = (Type itemType) =>
        (IComparer<object>)comparer;
      MaintainsSelfRegisteredIndexes indexKeeper = new MaintainsSelfRegisteredIndexes(fetcher);
      notifier = new NotifiesIndexOfChangesToObservableCollection(this, indexKeeper);
      // Re-raises notifier events with this model as sender, so outside subscribers never see the
      // notifier itself.
      notifier.IndexedCollectionChanged +=
        ((object s, IndexedCollectionChangedEventArgs e) => OnIndexedCollectionChanged(e));
    }

    void CreateAndAttachUndoProvider()
    {
      // Not serialized, so every construction starts with an empty undo provider fed only by
      // events raised after this point.
      undoProvider = new ProvidesPropertyChangeUndoForSimpleModel();
      notifier.IndexedCollectionChanged +=
        ((object sender, IndexedCollectionChangedEventArgs args) =>
         undoProvider.AcceptIndexedCollectionChangedEventArgs(args));
    }

    /// <summary>
    /// Used only when the store holds no root; Add places the new root in the store, where a later
    /// load finds it again.
    /// </summary>
    void CreateScenarioRoot()
    {
      this.root = new ScenarioRoot(this);
      Add(root);
    }

    class BelongsToScenarioComparer : IComparer<object>
    {
      /// <summary>
      /// Orders by Identifier alone; an item that is not a BelongsToScenario makes the cast throw
      /// InvalidCastException.
      /// </summary>
      public int Compare(object a, object b)
      {
        return ((BelongsToScenario)a).Identifier.CompareTo(((BelongsToScenario)b).Identifier);
      }
    }
  }
}
