using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.QuickPlatformSelector.Model;
using GaldaLor.Synergy.QuickPlatformSelector.Util;
using GaldaLor.Synergy.Common.Utility;
using GaldaLor.Synergy.Plugin.Interfaces;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.QuickPlatformSelector.Resource;

namespace GaldaLor.Synergy.QuickPlatformSelector.ViewModel
{
  /// <summary>
  /// Recomputes the platform list from the last storage pool requirement, hardware selections and
  /// build options it has received. Properties stay empty until Determinator, Model and
  /// PluginContext are set and BindEvents has been called.
  /// </summary>
  public class SelectPlatformViewModel : PropertyNotifier, IExposeTheSelectedModelAndHeadRoomInformation, INotifyPropertyChanged
  {
    #region Private members
    
    // ReSharper disable FieldCanBeMadeReadOnly.Local

    private ModelAndHeadRoomInformation platform;
    
    /// <summary>
    /// These three cached inputs are replaced wholesale by the change handlers, and every recompute
    /// reads all three together.
    /// </summary>
    private TiB lastStoragePoolRequirement;
    private DiskShelfAndOperatingSystemSelections lastHardwareSelections;
    private SystemBuildOptions lastHardwareBuildOptions;
    private string warningMessage;
    private bool platformsListIsEnabled;
    /// <summary>
    /// True only while SelectedPlatformModelNumber restores a selection, so that restoring does not
    /// count as the plugin being used.
    /// </summary>
    private bool onLoadChange;
    // ReSharper restore FieldCanBeMadeReadOnly.Local
    #endregion

    #region Constructor
    /// <summary>
    /// This viewmodel starts off empty with a public dependency on IDetermineConformingSystemsByStoragePoolSizeAndBuildOptions that can be filled in to get it going.
    /// Not sure if this is better than a strong dependency injection - without it there would be a constructor parameter injection.
    /// </summary>
    public SelectPlatformViewModel()
    {
      Platforms = new ObservableCollection<ModelAndHeadRoomInformation>();
      PlatformsListIsEnabled = false;
      WarningMessage = Resource.Properties.Resources.PleaseSpecifyYourDiskShelfAndOperatingSystem;
    }
    #endregion

    #region Dependencies
    /// <summary>
    /// Must be set before any non-empty hardware selection arrives, because UpdatePlatforms calls
    /// it directly.
    /// </summary>
    public IDetermineConformingSystemsByStoragePoolSizeAndBuildOptions Determinator { get; set; }
    public ScenarioModel Model { get; set; }
    public IPluginContext PluginContext { get; set; }
    #endregion

    #region Public Properties

    public ObservableCollection<ModelAndHeadRoomInformation> Platforms { get; private set; }

    /// <summary>
    /// When this is altered then we want it to notify new convening should occur
    /// </summary>
    public ModelAndHeadRoomInformation Platform
    {
      get { return platform; }
      // Setting null, or setting during a load restore, skips the usage call. Any other non-null
      // value needs PluginContext and Model to be set.
      set
      {
        // Log that this plugin has been used.
        // This can hopefully go away if we modify the entry point to do it during processing, but we want this just
        // if they make their way through the plugin to the summary view model.
        if (value != null && !onLoadChange) PluginContext.PluginUsed(Model.GetMetricsSystemsCompositionDataString());
        SetProperty(ref platform, value);
      }
    }

    /// <summary>
    /// Call this to update the list of selectable platforms using the current member information and dependencyk injection.
    /// </summary>
    public void UpdatePlatforms()
    {
      // If the last hardware selections don't have a (Model and) Drive and Shelf selection, then clear platforms, disable the platform selection and display a message.
      if ((lastHardwareSelections.SelectedDrive == null) || (lastHardwareSelections.SelectedShelf == null) || string.IsNullOrEmpty(lastHardwareSelections.SelectedOperatingSystem))
      {
        // Clearing Platform before Platforms stops the selection from pointing at an item that is
        // no longer in the list.
        Platform = null;
        Platforms.Clear();
        PlatformsListIsEnabled = false;
        WarningMessage = Resource.Properties.Resources.PleaseSpecifyYourDiskShelfAndOperatingSystem;
        return;
      }

      // Captured before the list is refreshed, because updating the collection can replace or drop
      // the selected item.
      var oldSelection = Platform;
      var newSelection = Determinator.DetermineConformingSystems(lastStoragePoolRequirement, lastHardwareSelections, lastHardwareBuildOptions).ToList();
      Platforms.UpdateFromEnumerable(newSelection);
      
      //
      // If the oldSelection was not null then there may well have been an old selection from the previous list, and (if the above determinator has not changed since
      // the last one summation to find out what's valid) the computed information may have changed.
      //
      // Therefore we may have to call the setter for property Platform here so that the change is noticed - HOWEVER we know we will not actually change the
      // selection because the above algorithm guarantees that modelNumber doesn't change with the current model.HeadRoom public method implementation.
      //
      if (oldSelection != null) Platform = Platforms.SingleOrDefault(p => p.Model.ModelNumber.Equals(oldSelection.Model.ModelNumber));
      if (newSelection.Count() > 0)
      {
        // If we have platforms to choose from, enable the listbox and ensure the message is empty
        WarningMessage = string.Empty;
        PlatformsListIsEnabled = true;
      }
      else
      {
        WarningMessage = Resource.Properties.Resources.ThereAreNoPlatformsThatMatch;
        PlatformsListIsEnabled = false;
      }
    }

    // This property in theory can be used to set the selection - it requies the platforms to be populated and it doesn't invoke the selection change
    // so it's not intended for normal use but allows us to instantiate the selection.
    public string SelectedPlatformModelNumber
    {
      // Set only. It requires Platforms to be filled already; an unknown model number leaves the
      // selection null.
      set
      {
        var updatedSelection = Platforms.SingleOrDefault(p => p.Model.ModelNumber.Equals(value));
        // The flag is raised around the setter so PluginUsed is not called. It is not reset if the
        // setter throws.
        onLoadChange = true;
        Platform = updatedSelection;
        onLoadChange = false;
      }
    }
    public bool PlatformsListIsEnabled
    {
      get { return platformsListIsEnabled; }
      set
      {
        SetProperty(ref platformsListIsEnabled, value);
      }
    }

    // Binding events to update changes to storage pool requirement or model selectiuons implies we should pass in interfaces that expose these objects
    // to the event trigger handlers.
    /// <summary>
    /// Calling this method from the container binds events from the passed-in data sources and requests the pre-existing values from the event provider.
    /// </summary>
    /// <param name="storagePoolRequirementsProvider"></param>
    /// <param name="hardwareSelectionsProvider"></param>
    public void BindEvents(IExposeTheStoragePoolRequirement storagePoolRequirementsProvider, 
                                                        IExposeTheDiskShelfAndOperatingSystemSelections hardwareSelectionsProvider, 
                                                        IExposeTheHardwareBuildOptions hardwareBuildOptionsProvider)
    {
      ((INotifyPropertyChanged)storagePoolRequirementsProvider).PropertyChanged += StoragePoolRequirementChanged;
      // The initial values are read here but no recompute is triggered, so the list stays as built
      // by the constructor until the first change event arrives.
      lastHardwareSelections = hardwareSelectionsProvider.Selections;
      hardwareSelectionsProvider.PropertyChanged += HardwareSelectionsChanged;
      lastStoragePoolRequirement = storagePoolRequirementsProvider.StoragePoolRequirement;
      hardwareBuildOptionsProvider.PropertyChanged += HardwareBuildOptionsChanged;
      lastHardwareBuildOptions = hardwareBuildOptionsProvider.BuildOptions;
    }

    /// <summary>
    /// Handles storagePoolRequitement changes
    /// </summary>
    void StoragePoolRequirementChanged(object sender, PropertyChangedEventArgs e)
    {
      // Only this exact property name triggers a recompute. Other notifications from the provider
      // are ignored.
      if (e.PropertyName == "StoragePoolRequirement")
      {
        lastStoragePoolRequirement = ((IExposeTheStoragePoolRequirement)sender).StoragePoolRequirement;
        UpdatePlatforms();
      }
    }

    /// <summary>
    /// Handles hardware selection changes
    /// </summary>
    void HardwareSelectionsChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName != "Selections") return;
      lastHardwareSelections = ((IExposeTheDiskShelfAndOperatingSystemSelections)sender).Selections;
      UpdatePlatforms();
    }

    /// <summary>
    /// Handles build options changes
    /// </summary>
    private void HardwareBuildOptionsChanged(object sender, PropertyChangedEventArgs e)
    {
      // Unlike the other handlers, this one recomputes on any property name, including the
      // per-option notifications and "BuildOptions". One toggle can therefore trigger several
      // recomputes.
      lastHardwareBuildOptions = ((IExposeTheHardwareBuildOptions)sender).BuildOptions;
      UpdatePlatforms();
    }

    public string WarningMessage
    {
      get { return warningMessage; }
      set { SetProperty(ref warningMessage, value); }
    }

    #endregion
  }
}
