/*
 * Serves as the view model for one storage system's disk shelf details. It builds disk summary
 * rows for every storage system in the scenario, creates three pool editors, and keeps a mirror
 * flag in step with the system's sync-mirror license status. With a null system, the shelf group
 * list is hidden and no pool editors or listener are set up. Property changes on the system arrive
 * as weak events and are re-raised as changes of BoundPlatformIfKnown, whose validation is
 * redirected to the system's AllDrives.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
  public class StorageSystemShelfGroupsEditor : DiskShelvesViewModelBase, INeedIndirectValidation, IWeakEventListener
  {
    /// <summary>
    /// Backing field written by both the setter and UpdateMirrorState, but only UpdateMirrorState
    /// raises a change notification for it.
    /// </summary>
    private bool isMirrored;

    [AlsoNotifyForDerivedProperties("IsMirroredBoxEnabled", "BoundPlatformIfKnown")]
    public StorageSystem StorageSystem { get; private set; }

    public Visibility IsShelfGroupListViewVisible { get; private set; }

    public bool IsMirroredBoxEnabled { get { return null != StorageSystem; } }

    public bool IsMirrored
    {
      get => isMirrored;

      set
      {
        if (value != isMirrored)
        {
          isMirrored = value;
          // Writes the new value into the model first; UpdateMirrorState then reads the status
          // back, so the flag ends up holding whatever the model reports, not simply what was set.
          DeterminesAndAdjustsSyncMirrorStatus.SetSyncMirrorLicenseStatus(StorageSystem, value);
          UpdateMirrorState();
        }
      }
    }

    private void UpdateMirrorState()
    {
      var tripWire = new TripWire();

      // The tripwire is passed to the read before it is armed with this same method, and every run
      // creates a fresh tripwire.
      var newMirrorState=DeterminesAndAdjustsSyncMirrorStatus.GetSyncMirrorLicenseStatus(StorageSystem, tripWire);

      tripWire.Arm(UpdateMirrorState);

      // Notifies only on a real difference, e.g. setting true when the model also reports true
      // raises nothing from here.
      if (newMirrorState != isMirrored)
      {
        isMirrored = newMirrorState;
        ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged(nameof(IsMirrored));
      }
    }

    public object BoundPlatformIfKnown
    {
      get => StorageSystem?.BoundPlatformIfKnown;

      set
      {
      }
    }
    /// <summary>
    /// Each read rebuilds the rows and, as a side effect, recomputes both totals, so the totals are
    /// only current after this getter runs; systems with 24 and 12 disks give
    /// TotalDisksInScenarioModel 36.
    /// </summary>
    public ObservableCollection<StorageSystemDisksSummary> StorageSystemsDisksSummary
    {
      get
      {
        var storageSystemDisksSummary = PopulateStorageSystemDisksSummary();

        TotalDisksInScenarioModel = storageSystemDisksSummary.ToList().Sum(row => row.TotalDisks);

        TotalSizeOfDisksInScenarioModel = (TB)storageSystemDisksSummary.ToList().Sum(row => ((WrappedDecimal)row.TotalSize).Value);

        return storageSystemDisksSummary;
      }
    }

    public IEnumerable<PoolShelfGroupsEditor> PoolEditors { get; private set; }
    public int TotalDisksInScenarioModel { get; private set; }
    public TB TotalSizeOfDisksInScenarioModel { get; private set; }

    /// <summary>
    /// Delegates with the shelf's storage system, which may be null and then takes the hidden-list
    /// path.
    /// </summary>
    public StorageSystemShelfGroupsEditor(Shelf shelf) : this(((ContainsDrives)shelf).StorageSystem)
    {
    }

    public StorageSystemShelfGroupsEditor(StorageSystem system)
    {
      // Built before the null check; with a null system the interpolated name is empty.
      ObjectTitle = $"Disk Shelf Details for {system}";

      StorageSystem = system;

      if ( null == StorageSystem)
      {
        IsShelfGroupListViewVisible = Visibility.Hidden;
      }
      else
      {
        PopulateStorageSystemDisksSummary();

        // One editor each for pools A and B; Int32.MinValue is passed as the pool for the third
        // editor.
        // Pools A and B are numbered 0 and 1 on the model's drives (no Pool enum exists).
        PoolEditors = new[] {new PoolShelfGroupsEditor(system, 0), new PoolShelfGroupsEditor(system, 1), new PoolShelfGroupsEditor(system, Int32.MinValue)};

        UpdateMirrorState();

        // An empty property name subscribes to every property change of the system, and the weak
        // listener keeps the system from holding this editor alive.
        PropertyChangedEventManager.AddListener(StorageSystem, this, String.Empty);
      }
    }

    private ObservableCollection<StorageSystemDisksSummary> PopulateStorageSystemDisksSummary()
    {
      var diskShelfHandlingRowData = new ObservableCollection<StorageSystemDisksSummary>();

      Action<StorageSystem> AddToCollection = (storageSystem) =>
      {
        // Rows use the determined-or-estimated drive count and the marketing capacity in GB
        // converted to TB.
        var driveCountSummary = storageSystem.DetermineOrEstimateDriveCountAndCapacitySummary();
        diskShelfHandlingRowData.Add(new StorageSystemDisksSummary
                                 {
                                   StorageSystemName = storageSystem.GetStorageSystemName(),
                                   TotalDisks = driveCountSummary.DriveCountSummary.TotalCount,
                                   TotalSize = (TB)driveCountSummary.MarketingCapacity_GB
                                 });
      };

      // One row for each storage system of the scenario, as the totals' names say.
      if (null != StorageSystem)
        ((ScenarioModel)StorageSystem.Model).StorageSystems.ToList().ForEach(AddToCollection);

      return diskShelfHandlingRowData;
    }

    public override UserControl CreateView()
    {
      return new StorageSystemShelfGroupsEditorView();
    }

    void INeedIndirectValidation.GetNewTarget(string propertyName, IChangeTheValidationTarget targetChanger)
    {
      // Only BoundPlatformIfKnown is redirected; other properties keep their normal validation
      // target.
      if (propertyName == nameof(BoundPlatformIfKnown) && StorageSystem != null)
      {
        targetChanger.SetNewTarget(StorageSystem, nameof(StorageSystem.AllDrives));
      }
    }

    public void OnPropertyChange(object sender, PropertyChangedEventArgs e)
    {
      if (null != StorageSystem)
      {
        ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged(nameof(BoundPlatformIfKnown));
      }
    }

    bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
    {
      // The cast relies on PropertyChangedEventManager delivering PropertyChangedEventArgs;
      // returning true marks every event handled.
      OnPropertyChange(sender, (PropertyChangedEventArgs) e);

      return true;
    }
  }
}
