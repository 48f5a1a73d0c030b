using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.QuickPlatformSelector.Model;
using GaldaLor.Synergy.QuickPlatformSelector.Util;
using GaldaLor.Synergy.Common.Utility;

namespace GaldaLor.Synergy.QuickPlatformSelector.ViewModel
{
  /// <summary>
  /// Drives cascade to shelves, and shelves to OS versions. Each list starts with a placeholder
  /// entry, and Selections is rebuilt whenever the OS selection changes.
  /// </summary>
  public class SelectDiskViewModel : PropertyNotifier, IExposeTheDiskShelfAndOperatingSystemSelections, INotifyPropertyChanged
  {
    #region Private members
    // ReSharper disable FieldCanBeMadeReadOnly.Local

    private SelectableDriveOption selectedDrive;
    private SelectableShelfOption selectedShelf;
    private string selectedOperatingSystem;
    private string selectDiskErrorMessage;
    private DiskShelfAndOperatingSystemSelections selections;
    /// <summary>
    /// While this flag is true, SetSelections does nothing, so refilling OperatingSystems cannot
    /// publish a half-updated Selections.
    /// </summary>
    private bool ShelvesInitializing;

    #endregion
    #region Initialisation
    // ReSharper restore PrivateFieldCanBeConvertedToLocalVariable

    public SelectDiskViewModel()
    {
      // The placeholder wrapper with a null FuzzyDrive comes first and is selected below.
      // Drives.Single requires that it is the only such entry.
      Drives = new ObservableCollection<SelectableDriveOption>(WrapFuzzyDriveEnumerableAndInsertNullAtTop(FuzzyDriveShelfAndSystemSelectionForNewSystems.GetAvailableDrives()));
      Shelves = new ObservableCollection<SelectableShelfOption>();
      OperatingSystems = new ObservableCollection<string>();

      // Setting the OS first makes Selections non-null before anything can subscribe. Consumers
      // dereference Selections without checking for null.
      SelectedOperatingSystem = null;
      SelectedDrive = Drives.Single(driveWrapper => driveWrapper.FuzzyDrive == null);
    }

    #endregion
    private IEnumerable<SelectableDriveOption> WrapFuzzyDriveEnumerableAndInsertNullAtTop(IEnumerable<FuzzyDrive> fuzzyDrives){
      var nullOption = new[] {new SelectableDriveOption(null)}.AsEnumerable();

      return nullOption.Concat(fuzzyDrives.Select(fuzzyDrive => new SelectableDriveOption(fuzzyDrive)));
    }

    private IEnumerable<SelectableShelfOption> WrapFuzzyShelfEnumerableAndInsertNullAtTop(IEnumerable<FuzzyShelf> fuzzyShelfs)
    {
      // Called only when the selected drive has a non-null FuzzyDrive. For HDD drives the shelf
      // named "DS4246" is removed from the choices.
      if (selectedDrive.FuzzyDrive.DriveType != DriveType.SSD) { // DriveType has no Hdd: every class but SSD is a spinning disk
        fuzzyShelfs = fuzzyShelfs.Where(s => s.Name != "DS4246");
      }
      var nullOption = new[] { new SelectableShelfOption(null) }.AsEnumerable();
      return nullOption.Concat(fuzzyShelfs.Select(fuzzyShelf => new SelectableShelfOption(fuzzyShelf)));

    }
    #region Public Properties

    public ObservableCollection<SelectableDriveOption> Drives { get; private set; }
    public ObservableCollection<SelectableShelfOption> Shelves { get; private set; }
    public ObservableCollection<string> OperatingSystems { get; private set; }

    public SelectableDriveOption SelectedDrive
    {
      get { return selectedDrive; }
      set
      {
        SetProperty(ref selectedDrive, value);
        // value must not be null; only the placeholder wrapper signals that no drive is chosen.
        if (value.FuzzyDrive != null)
        {
          Shelves.UpdateFromEnumerable<SelectableShelfOption>(WrapFuzzyShelfEnumerableAndInsertNullAtTop(FuzzyDriveShelfAndSystemSelectionForNewSystems.GetAvailableShelvesGivenDriveChoice(value.FuzzyDrive)));
          // Resetting to the shelf placeholder clears OperatingSystems and the OS through the
          // SelectedShelf setter, so an old OS list or Selections never survives a drive change.
          SelectedShelf = Shelves.Single(shelfWrapper => shelfWrapper.FuzzyShelf == null);
          SelectDiskErrorMessage = string.Empty;
        }
        else
        {
          // SelectedShelf and the OS are cleared here and Selections is rebuilt, so a
          // subscriber sees that no drive, shelf or OS is chosen.
          Shelves.Clear();
          SelectedShelf = null;
          SelectedOperatingSystem = null;
          SelectDiskErrorMessage = string.Empty;
        }
      }
    }
    public SelectableShelfOption SelectedShelf
    {
      get { return selectedShelf; }
      set
      {
        SetProperty(ref selectedShelf, value);
        if ((value != null) && (value.FuzzyShelf != null) && (SelectedDrive != null) && (SelectedDrive.FuzzyDrive != null))
        {
          ShelvesInitializing = true;

          // Versions whose family is "cluster-mode" are dropped, case-insensitively. The rest are
          // filtered by IsGAReleaseOrNewRCRelease with false passed as its second argument.
          OperatingSystems.UpdateFromEnumerable(FuzzyDriveShelfAndSystemSelectionForNewSystems.GetAvailableOperatingSystemsGivenDriveAndShelfChoice(SelectedDrive.FuzzyDrive, value.FuzzyShelf).Where(row => !row.OperatingSystemFamilyRow.Name.ToLower().Equals("cluster-mode") && GaldaLorSupportedPlatform.IsGAReleaseOrNewRCRelease(row, false)).Select(releaseRow => releaseRow.Version));
          ShelvesInitializing = false;
          // The prompt is inserted after the refill so that it always sits at index 0.
          OperatingSystems.Insert(0, "Select Version");

          // Selecting the prompt publishes Selections with an empty OS, so downstream views treat
          // the OS as not chosen.
          SelectedOperatingSystem = "Select Version";
        }
        else
        {
          OperatingSystems.Clear();
          // Clearing the OS rebuilds Selections, so the old drive, shelf and OS are not kept.
          SelectedOperatingSystem = null;
        }
      }
    }

    public string SelectedOperatingSystem
    {
      get { return selectedOperatingSystem; }
      set
      {
        SetProperty(ref selectedOperatingSystem, value);
        SetSelections();
      }
    }

    public string SelectDiskErrorMessage
    {
      get { return selectDiskErrorMessage; }
      set { SetProperty(ref selectDiskErrorMessage, value); }
    }
    #endregion
    private void SetSelections()
    {
      if (ShelvesInitializing) return;
      Selections = new DiskShelfAndOperatingSystemSelections
      {
        SelectedDrive = SelectedDrive != null ? SelectedDrive.FuzzyDrive : null,
        SelectedShelf = SelectedShelf != null ? SelectedShelf.FuzzyShelf : null,
        SelectedOperatingSystem = !string.IsNullOrEmpty(SelectedOperatingSystem) && !SelectedOperatingSystem.ToLower().Equals("select version") 
                                    ? selectedOperatingSystem : string.Empty
      };
    }

    public DiskShelfAndOperatingSystemSelections Selections
    {
      get { return selections; }
      private set
      {
        SetProperty(ref selections, value);
      }
    }

    #region Public Inner Classes

    public class SelectableDriveOption
    {
      public SelectableDriveOption(FuzzyDrive fuzzyDrive)
      {
        FuzzyDrive = fuzzyDrive;
      }

      public FuzzyDrive FuzzyDrive { get; private set; }

      /// <summary>
      /// Returns true if the selectable option represents a drive that can be selected - i.e. false if it's the default selection.
      /// </summary>
      public bool IsSelectable { get { return FuzzyDrive != null; } }

      /// <summary>
      /// Returns the string version of the Drive for the comboBox
      /// </summary>
      /// <returns></returns>
      public override string ToString()
      {
        return FuzzyDrive == null ? "Select a drive" : FuzzyDrive.ToString();
      }
      public int Capacity
      {
        // The placeholder reports int.MaxValue, which sorts it after every real drive when
        // ordering by capacity.
        get { return FuzzyDrive == null ? int.MaxValue : FuzzyDrive.RawMarketingCapacity_GB; }
      }
    }

    public class SelectableShelfOption
    {
      public SelectableShelfOption(FuzzyShelf fuzzyShelf)
      {
        FuzzyShelf = fuzzyShelf;
      }

      public FuzzyShelf FuzzyShelf { get; private set; }

      /// <summary>
      /// Returns true if the selectable option represents a shelf that can be selected - i.e. false if it's the default selection.
      /// </summary>
      public bool IsSelectable { get { return FuzzyShelf != null; } }

      /// <summary>
      /// Returns the string version of the Shelf for the comboBox
      /// </summary>
      /// <returns></returns>
      public override string ToString()
      {
        return FuzzyShelf == null ? "Select a Shelf" : FuzzyShelf.Name.ToString();
      }

      public int SlotCount
      {
        // The placeholder reports int.MaxValue slots, like Capacity for drives.
        get { return FuzzyShelf == null ? int.MaxValue : FuzzyShelf.SlotCount; }
      }
    }


  }


  #endregion
}
