using System;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Data;
using Units = GaldaLor.Synergy.CommonMath.Units;

namespace GaldaLor.Synergy.Model.Things {
  /// <summary>
  /// Runs once on a freshly deserialized scenario to relink catalog rows, fill defaults and convert
  /// old data in place. Each step mutates the model directly.
  /// </summary>
  public class FixesModelAfterDeSerialization {
    private readonly ScenarioModel model;
    private readonly DM data;

    public FixesModelAfterDeSerialization(ScenarioModel model) {
      this.model = model;
      this.data = LazyDataManagerLoader.DataManager;
    }
    
    public void Fix() {
      // Membership comes first so every later step sees objects whose Model points at this
      // scenario.
      this.ForEach<BelongsToScenario>(this.FixModelMembership);
      this.ForEach<StorageSystem>(this.FixDataManagerReferences);
      this.ForEach<Shelf>(this.FixDataManagerReferences);
      this.ForEach<PhysicalDrive>(this.SetDefaultSlotPositionAndFixDataManagerReferences);
      // Clusters run before LIFs, so a management LIF created here also gets the LIF import step
      // when later steps enumerate the model.
      this.ForEach<Cluster>(this.FixClusterConfiguration);
      this.ForEach<SnapShotPolicy>(this.SetDefaultValueForExpectedAggregateSnapReserveIfNull);
      this.ForEach<LIF>(FixLIFIPConfiguration);
      this.ForEach<LIF7>(FixLIF7IPConfiguration);
      this.ForEach<Portset>(FixPortsetConfiguration);
      this.ForEach<Aggregate>(SetIntendedValueAndUpdateCacheDriveRoleForAggregate);


      this.ForEach<Volume>(FixAutoDeleteOptionNameForVolume);
      this.ForEach<Bridge>(this.FixDataManagerReference);
      this.ForEach<Host>(SetIntendedValueForHost);
      this.ForEach<Stack>(SetStackNameIfNullOrEmpty);
    }

    private void ForEach<T>(Action<T> action) where T : BelongsToScenario {
      // ToList snapshots the members first, because several fixes add new objects (VServers, LIFs,
      // bindings) to the model while the loop runs.
      this.model.OfType<T>().ToList().ForEach(action);
    }

    private void FixModelMembership(BelongsToScenario member) {
      member.Model = this.model;
    }

    private void FixDataManagerReferences(StorageSystem storageSystem) {
      // A system with no catalog ids and no imported model or version has nothing to bind to, so
      // its binding is left as it is.
      if (storageSystem.DM_OSId == -1
        && storageSystem.DM_PlatformModelId == -1 
        && string.IsNullOrEmpty(storageSystem.ImportedModel)
        && string.IsNullOrEmpty(storageSystem.ImportedOperatingSystemVersion)) {
        return;
      }
      // An exact id match wins. Otherwise the nearest version of the same imported model and mode
      // is used.
      storageSystem.BoundPlatformIfKnown = this.GetExactBindingOrDefault(storageSystem)
                                          ?? this.GetClosestBindingOrDefault(storageSystem);
    }

    private DM.BoundPlatformOSRow GetExactBindingOrDefault(StorageSystem storageSystem) {
      var matchingBinding = this.data.BoundPlatformOS.Where(
        bpos => bpos.OSId == storageSystem.DM_OSId &&
                bpos.PlatformModelId == storageSystem.DM_PlatformModelId).SingleOrDefault();
      return matchingBinding;
    }

    private DM.BoundPlatformOSRow GetClosestBindingOrDefault(StorageSystem storageSystem) {
      var version = (OntapVersion)storageSystem.ImportedOperatingSystemVersion;
      var platform = storageSystem.ImportedModel;
      var based = 
        from binding in this.data.BoundPlatformOS
        group binding by GetMatchPrecision(binding, version, platform, storageSystem.IsCMode) into grouping
        where grouping.Key > int.MinValue // models don't match or the version type is different
        orderby grouping.Key descending
        select grouping;
      // When no binding matches the imported model and mode at all, null is returned.
      var bestMatches = (based.FirstOrDefault() ?? Enumerable.Empty<DM.BoundPlatformOSRow>()).OrderBy(b => (OntapVersion)b.Version);
      var nextHigher = bestMatches.FirstOrDefault(b => (OntapVersion)b.Version > version);
      var nextLower = bestMatches.LastOrDefault(b => (OntapVersion)b.Version < version);
      // A newer version is preferred over an older one. If the best group holds only the exact
      // version, that exact binding is used.
      var closestBinding = nextHigher ?? nextLower ?? bestMatches.FirstOrDefault(b => (OntapVersion)b.Version == version);
      return closestBinding;
    }

    private static int GetMatchPrecision(DM.BoundPlatformOSRow binding, OntapVersion desiredVersion, string demandedPlatform, bool isClusterMode) {
      if (binding.PlatformModel != demandedPlatform) {
        return int.MinValue;
      }
      var isBoundToClusterMode = binding.Version.EndsWith(" Cluster-Mode");
      if (isBoundToClusterMode != isClusterMode) {
        return int.MinValue;
      }
      var boundVersion = (OntapVersion)binding.Version;
      if (boundVersion == desiredVersion) {
        return int.MaxValue;
      }
      // Each equal version part adds a weighted digit, so matching higher parts outranks any
      // number of lower ones. For example, equal Epic and Major with a different Minor scores
      // 11000 plus any matching Point and Suffix.
      var score = (boundVersion.Suffix != desiredVersion.Suffix ? 0 : 1) +
                  (boundVersion.Point != desiredVersion.Point ? 0 : 10) +
                  (boundVersion.Minor != desiredVersion.Minor ? 0 : 100) +
                  (boundVersion.Major != desiredVersion.Major ? 0 : 1000) +
                  (boundVersion.Epic != desiredVersion.Epic ? 0 : 10000);
      return score;
    }


    private void SetDefaultSlotPositionAndFixDataManagerReferences(PhysicalDrive drive) {
      drive.PhysicalModelIfKnown = this.data.Drive.Where(d => d.DriveId == drive.DM_DriveId).SingleOrDefault();
      var physicalModel = drive.PhysicalModelIfKnown;
      // Capacity is compared in GiB, and the summary is rebuilt only when the catalog right-sized
      // value differs, so the other summary fields are kept.
      if (physicalModel != null && ((Units.WrappedDecimal)drive.CapacitySummary.RightSizedCapacity).Value != ((Units.WrappedDecimal)(Units.GiB)new Units.KiB(physicalModel.RightSizedCapacity_KiB)).Value) {
        drive.CapacitySummary = new DriveSummary(
          drive.CapacitySummary.DriveType,
          drive.CapacitySummary.RotationalSpeed_kRPM,
          drive.CapacitySummary.RawMarketingCapacity,
          (Units.GiB)new Units.KiB(physicalModel.RightSizedCapacity_KiB),
          drive.CapacitySummary.HighPhysCapacity
        );
      }
      // Positions start at 1, so zero or negative values are moved to the first slot.
      if (drive.PositionInCarrier <= 0) {
        // Stick it at the start of carrier 0; this was an invalid case that got fixed (positions now start at 1)
        drive.PositionInCarrier = 1;
      }
    }

    private void FixDataManagerReferences(Shelf shelf) {
      shelf.ShelfModelIfKnown = this.data.Shelf.Where(s => s.ShelfId == shelf.DM_ShelfId).SingleOrDefault();
    }


    private static void FixManagementIPConfiguration(Cluster cluster) {
      if (cluster.ManagementLIF == null) {
        // Create a management LIF for them to enter IP config for cluster management
        cluster.ManagementLIF = new LIF {
          LIFRole = LIF.LIFRoleType.clusterManagement,
          Name = "cluster_mgmt",
        };
        // Allow config to be imported from old survey object structure
        ImportLegacyManagementIPConfiguration(cluster.ManagementLIF, cluster.ManagementIPConfiguration);
      } else if (cluster.ManagementLIF.Name == null) {
        // Correct this invalid configuration
        cluster.ManagementLIF.Name = "cluster_mgmt";
      }
    }

    private static void FixLIFIPConfiguration(LIF lif) {
      ImportLegacyManagementIPConfiguration(lif, lif.IPConfiguration);
    }
    
    private static void FixLIF7IPConfiguration(LIF7 lif7) {
      ImportLegacyManagementIPConfiguration(lif7, lif7.IPConfiguration);
    }

    /// <summary>
    /// Only empty fields are filled, so values already entered on the target are never overwritten
    /// by the legacy data.
    /// </summary>
    private static void ImportLegacyManagementIPConfiguration(IHaveIPAddressAndNetmask target, IPConfiguration legacySource) {
      if (legacySource != null) {
        if (string.IsNullOrEmpty(target.IPAddress)) {
          target.IPAddress = legacySource.Address;
        }
        if (string.IsNullOrEmpty(target.IPNetmask)) {
          target.IPNetmask = legacySource.Netmask;
        }
      }
    }

    private void SetDefaultValueForExpectedAggregateSnapReserveIfNull(SnapShotPolicy snapShotPolicy) {
      if (snapShotPolicy.ExpectedAggregateSnapReserve == null) {
        snapShotPolicy.ExpectedAggregateSnapReserve = (Units.Proportion)0.00m;
      }
    }

    private static void SetIntendedValueAndUpdateCacheDriveRoleForAggregate(Aggregate aggregate) {
      /* 
       * This is a naive impementation IIRC - we don't have a reliable mechanism to link
       * an aggregate with the "intended" drives, in all circumstances.  This makes a guess
       * at the modal drive capacity (mode as in the statistical mode) and sets the intended
       * drive capacity to that, and the intended drive count to the number that are currently
       * ready to provide it.  As there is no reliable surveyed source that confirms exactly
       * (well, nearly exactly) which drives an aggregate should have, this is the best we 
       * can do.
       */
      if (aggregate.IntendedDriveCount == 0) {
        // A count of zero is read as unset and replaced by the current drive count, which may
        // itself be zero.
        aggregate.IntendedDriveCount = aggregate.Drives.Count;
      }
      if (aggregate.Drives.Count > 0) {
        if (aggregate.IntendedDriveCapacityInfo == null) {
          // This picks the most common capacity among the drives. Ties fall to whichever group
          // GroupBy yields first.
          aggregate.IntendedDriveCapacityInfo =
            aggregate.Drives.GroupBy(d => d.CapacitySummary).OrderByDescending(g => g.Count()).Select(g => g.Key).FirstOrDefault();
        } else if (aggregate.IntendedDriveCapacityInfo != aggregate.Drives.First().CapacitySummary) {
          // Files in cm2 prior to this fix would have had a capacity that (compared via object equality) did not match any child drive
          // This is dirty, but at least allows planning to be done in such scenarios
          aggregate.IntendedDriveCapacityInfo = aggregate.Drives.First().CapacitySummary;
        }
        // Only SSD data-role drives in hybrid aggregates are renamed to their cache roles.
        if (aggregate.IsHybrid) {
          // Fix for roles persisted prior to release 4.31.0
          aggregate.Drives.Where(d => d.DriveClass == DriveType.SSD && Drive.Roles.IsForData(d.Role)).ToList().ForEach(d => {
            if (d.Role == "data") {
              d.Role = "cachedata";
            } else if (d.Role == "parity") {
              d.Role = "cacheparity";
            } else if (d.Role == "dparity") {
              d.Role = "cachedoubleparity";
            }
         });
        }
      }
    }


    private static void FixPortsetConfiguration(Portset portset) {
      /*
       * Port to Portset binding could persist before ports to recently discovered NICs can persist;
       * when the port is created, the portset binding was serialized, and the port stub gets saved without
       * any data or later references to that port (port is added to portset, not vice versa, so the binding
       * was saved on the portset) so it got purged on save.  Need to create bindings in this load scenario.
       */
      if (portset.Ports != null && portset.Ports.Count > 0) {
        // Creating a binding object is enough to register it. The lists are cleared afterwards so
        // a later load does not create the bindings again.
        foreach (var port in portset.Ports) {
          new PortBelongsToPortset { Port = port, Portset = portset };
        }
        portset.Ports.Clear();
      }
      if (portset.LIFs != null && portset.LIFs.Count > 0) {
        foreach (var lif in portset.LIFs) {
          new LIFBelongsToPortset { Lif = lif, Portset = portset };
        }
        portset.LIFs.Clear();
      }
    }




    private static void FixAutoDeleteOptionNameForVolume(Volume volume) {
      FixWrongVolumeOptionName(volume, "delete_first", "try_first");
      FixWrongVolumeOptionName(volume, "no_snap", "nosnap");
      FixWrongVolumeOptionName(volume, "no_snap_dir", "nosnapdir");
      FixWrongVolumeOptionName(volume, "snapshot_name", "schedsnapname");
    }

    private static void FixWrongVolumeOptionName(Volume volume, string wrongOptionName, string expectedOptionName) {
      // When both names exist, the value under the expected name is kept and the old entry is just
      // dropped.
      if (volume.Options.ContainsKey(wrongOptionName)) {
        if (!volume.Options.ContainsKey(expectedOptionName)) {
          volume.Options.Add(expectedOptionName, volume.Options[wrongOptionName]);
        }
        volume.Options.Remove(wrongOptionName);
      }
    }
    
    private static void SetIntendedValueForHost(Host host) {
      if ("VMWare_ESX_3".Equals(host.OS)) {
        host.OS = "VMWare";
      }
    }

    private void FixDataManagerReference(Bridge bridge) {
      if (bridge.DM_SwitchId == 0) {
        // A zero id is treated as unset and defaults to the first FC-Bridge switch. First throws
        // if the catalog has none.
        bridge.DM_SwitchId = this.data.Switch.Where(s => s.SwitchType == "FC-Bridge").First().SwitchId;
      }
      bridge.SwitchModelIfKnown = this.data.Switch.Where(s => s.SwitchId == bridge.DM_SwitchId).SingleOrDefault();
    }


    private void FixClusterConfiguration(Cluster cluster) {
      FixManagementIPConfiguration(cluster);
      FixClusterVServerConfiguration(cluster);
    }

    private void FixClusterVServerConfiguration(Cluster cluster) {
      // Every cluster needs a cluster-level admin VServer named after the cluster. A new one also
      // takes over an unassigned management LIF.
      if (!cluster.VServers.Where(v => v.Name == cluster.Name).Any()) {
        var allClusterInstanceVServer = this.CreateVServer(cluster, cluster.Name, VServerType.admin);
        if (cluster.ManagementLIF != null && cluster.ManagementLIF.VServer == null) {
          cluster.ManagementLIF.VServer = allClusterInstanceVServer;
        }
      }
      foreach (var node in cluster.AllNodes()) {
        var vservers = cluster.VServers.Where(v => v.Name == node.Name);
        if (!vservers.Any()) {
          this.CreateVServer(cluster, node.Name, VServerType.node);
        } else if (vservers.First().VserverType != VServerType.node) {
          vservers.First().VserverType = VServerType.node;
        }
      }
      // InActive is no longer used as a type, so those VServers become data-serving.
      foreach (var badVserver in cluster.VServers.Where(v => v.VserverType == VServerType.cluster)) {
        badVserver.VserverType = VServerType.data;
      }
    }

    private VServer CreateVServer(Cluster cluster, string name, VServerType type) {
      // Setting Cluster is what attaches the new VServer, because the returned object is not added
      // anywhere else.
      return new VServer() {
        Cluster = cluster,
        Name = name,
        VserverType = type
      };
    }

    private void SetStackNameIfNullOrEmpty(Stack stack) {
      if (string.IsNullOrEmpty(stack.Name)) {
        stack.Name = stack.DetermineNewName();
      }
    }
  }
}
