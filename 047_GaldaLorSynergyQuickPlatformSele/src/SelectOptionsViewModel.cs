using System.ComponentModel;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.QuickPlatformSelector.Model;
using GaldaLor.Synergy.QuickPlatformSelector.Util;

namespace GaldaLor.Synergy.QuickPlatformSelector.ViewModel
{
  /// <summary>
  /// The reserve and savings percentages notify only under their own names. The four build flags
  /// also raise "BuildOptions", which triggers a platform recompute.
  /// </summary>
  public class SelectOptionsViewModel : PropertyNotifier, IExposeTheCapacityRequirementOptions, IExposeTheHardwareBuildOptions, INotifyPropertyChanged
  {
    #region Private members
    // ReSharper disable FieldCanBeMadeReadOnly.Local

    private decimal snapshotReservePercent;
    private decimal fractionalReservePercent;
    private decimal deduplicationSavingsPercent;
    private bool wholeDiskShelf;
    private bool multiPathHighAvailability;
    private bool localSyncMirror;
    private bool rootAggregate;
    private DiskShelfAndOperatingSystemSelections lastHardwareSelections;

    // ReSharper restore FieldCanBeMadeReadOnly.Local

    #endregion
    #region Initialisation
    public SelectOptionsViewModel()
    {
      // Defaults: 20% snapshot reserve, 0% fractional reserve, 0% deduplication, whole-disk shelf
      // on. Multipath HA starts false and is set by the shelf rule below.
      snapshotReservePercent = 20;
      fractionalReservePercent = 0;
      deduplicationSavingsPercent = 0;
      wholeDiskShelf = true;
      localSyncMirror = false;
      rootAggregate = false;
    }
    #endregion

    #region Public Properties

    public decimal SnapshotReservePercent
    {
      get { return snapshotReservePercent; }
      set { SetProperty(ref snapshotReservePercent, value); }
    }

    public decimal FractionalReservePercent
    {
      get { return fractionalReservePercent; }
      set { SetProperty(ref fractionalReservePercent, value); }
    }

    public decimal DeduplicationSavingsPercent
    {
      get { return deduplicationSavingsPercent; }
      set { SetProperty(ref deduplicationSavingsPercent, value); }
    }

    /// <summary>
    /// Wholedisk shelf option selection
    /// </summary>
    public bool WholeDiskShelf
    {
      get { return wholeDiskShelf; }
      set
      {
        SetProperty(ref wholeDiskShelf, value);
        // Raised even when SetProperty made no change, so subscribers get a recompute on every
        // assignment.
        FirePropertyChangedEvent("BuildOptions");
      }
    }

    /// <summary>
    /// HA Multipath Option
    /// </summary>
    public bool MultiPathHighAvailability
    {
      get { return multiPathHighAvailability; }
      set
      {
        SetProperty(ref multiPathHighAvailability, value);
        FirePropertyChangedEvent("BuildOptions");
      }
    }

    public bool LocalSyncMirror
    {
      get { return localSyncMirror; }
      set
      {
        SetProperty(ref localSyncMirror, value);
        FirePropertyChangedEvent("BuildOptions");
      }
    }

    public bool RootAggregate
    {
      get { return rootAggregate; }
      set
      {
        SetProperty(ref rootAggregate, value);
        FirePropertyChangedEvent("BuildOptions");
      }
    }
    #endregion

    public SystemBuildOptions BuildOptions
    {
      get
      {
        // A fresh object on every read, so consumers get a snapshot that later toggles do not
        // alter.
        return new SystemBuildOptions
        {
          LocalSyncMirror = localSyncMirror,
          DedicatedRootAggregate = RootAggregate,
          MultiPathHighAvailability = MultiPathHighAvailability,
          WholeDiskShelf = WholeDiskShelf
        };
      }
    }

    // Binding events to update changes to hardware selections implies we should pass in an interface that exposes this object
    // to the event trigger handlers.
    /// <summary>
    /// Calling this method from the container binds events from the passed-in data sources and requests the pre-existing values from the event provider.
    /// </summary>
    /// <param name="hardwareSelectionsProvider"></param>
    public void BindEvents(IExposeTheDiskShelfAndOperatingSystemSelections hardwareSelectionsProvider)
    {
      // The initial selection is cached and the multipath rule is applied to it at once.
      lastHardwareSelections = hardwareSelectionsProvider.Selections;
      hardwareSelectionsProvider.PropertyChanged += HardwareSelectionsChanged;
      if (lastHardwareSelections != null)
        HardwareSelectionsChanged(hardwareSelectionsProvider, new PropertyChangedEventArgs("Selections"));
    }

    /// <summary>
    /// Handles hardware selection changes
    /// </summary>
    void HardwareSelectionsChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName != "Selections") return;
      lastHardwareSelections = ((IExposeTheDiskShelfAndOperatingSystemSelections)sender).Selections;
      // Shelves named "DS4243" or "DS2246" force multipath HA on. Any other shelf, or none, forces
      // it off, overriding any manual choice.
      if (lastHardwareSelections.SelectedShelf != null && 
          (lastHardwareSelections.SelectedShelf.Name == "DS4243" || lastHardwareSelections.SelectedShelf.Name == "DS2246"))
      {
        MultiPathHighAvailability = true;
      }
      else
      {
        MultiPathHighAvailability = false;
      }
    }
  }
}
