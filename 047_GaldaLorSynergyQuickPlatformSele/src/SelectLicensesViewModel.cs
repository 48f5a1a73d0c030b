using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Collections;
using GaldaLor.Synergy.QuickPlatformSelector.Model;
using System.ComponentModel;

namespace GaldaLor.Synergy.QuickPlatformSelector.ViewModel
{
  /// <summary>
  /// Provides a list of licese options for which a customer may elect to pay.
  /// </summary>
  /// <remarks>
  /// This view model exposes its child view models enumerably (both in IEnumerable and idynamic sense) and additionally exposes the selections for storage in the config file
  /// (cached member).
  /// </remarks>
  public class SelectLicensesViewModel : DynamicObject, IExposeSelectedLicenses, INotifyPropertyChanged, IEnumerable<LicenseOptionViewModel>
  {
    // Ordered, Mapping and Observable collections of License options view models.
    private List<LicenseOptionViewModel> orderedViewModels;
    /// <summary>
    /// Keyed by LicenseIdentifier. A later option with the same identifier overwrites the earlier
    /// entry here, while both stay in the ordered list.
    /// </summary>
    private Dictionary<string, LicenseOptionViewModel> viewModelsByLicenseIdentifier;
    
    /// <summary>
    /// Creates an empty selction view model with the default license options.
    /// </summary>
    public SelectLicensesViewModel() : this(new DefaultLicenseOptionFactory())
    {      
    }

    /// <summary>
    /// Create an empty selection view model with a list of license options defined by the injected factory until otherwise notified.
    /// </summary>
    /// <param name="licenseGenerator"></param>
    public SelectLicensesViewModel(IGenerateLicenseOptions licenseGenerator)
    {
      viewModelsByLicenseIdentifier = new Dictionary<string, LicenseOptionViewModel>();
      orderedViewModels = new List<LicenseOptionViewModel>();
      foreach(var licenseOption in licenseGenerator.LicenseOptions){
        CreateOrderedViewModel(licenseOption, false, true);
      }
    }


    /// <summary>
    /// Fires the property changed event with the passed value for any deliberate changes of License option member properties
    /// </summary>
    /// <param name="licenseIdentifier"></param>
    private void FirePropertyChangeFromLicenseViewModel(string licenseIdentifier)
    {
      // Each child change raises two events: one named after the license identifier for dynamic
      // bindings, and "LicenseOptionSelections" so the serialized state is refreshed.
      if (PropertyChanged != null){
        PropertyChanged(this, new PropertyChangedEventArgs(licenseIdentifier));
        PropertyChanged(this, new PropertyChangedEventArgs("LicenseOptionSelections"));
      }      
    }

    #region Dynamic And Iteration Support
    /// <summary>
    /// Returns a list of member names by license name and node license name, obviously this allows
    /// dynamic reference into members of different styles.
    /// 
    /// Typically this functions as an IEnumerable<string>
    /// </summary>
    /// <returns></returns>
    public override IEnumerable<string> GetDynamicMemberNames()
    {
      // These are the names TryGetMember resolves, so dynamic access works by license identifier
      // only.
      return orderedViewModels.Select(viewModel => viewModel.LicenseOption.LicenseIdentifier);
    }

    /// <summary>
    /// Implements dynamic member by license node and normal license identifier to return view models preserving freedom of sytax as plugin developers
    /// have become accustomed
    /// </summary>
    /// <param name="binder"></param>
    /// <param name="result"></param>
    /// <returns></returns>
    public override bool TryGetMember(GetMemberBinder binder, out object result)
    {
      // Returning false for unknown names makes the dynamic binder throw, rather than return null,
      // for names that are not license identifiers.
      if (!viewModelsByLicenseIdentifier.ContainsKey(binder.Name))
      {
        result = null;
        return false;
      }
      result = viewModelsByLicenseIdentifier[binder.Name];
      return true;
    }
    #endregion        

    public event PropertyChangedEventHandler PropertyChanged;

    #region IExposeSelectedLicenses Implemenation

    /// <summary>
    /// Returns the current state of the child view models as independent license option selction copies (to make them suitable for xml serialization).
    /// </summary>
    public IEnumerable<LicenseOptionSelection> LicenseOptionSelections
    {
      get
      {
        var results = new List<LicenseOptionSelection>();
        LicenseOptionSelection copy;
        foreach (var original in orderedViewModels)
        {
          // The copies share the LicenseOption reference but snapshot IsChecked and IsEnabled, so
          // later UI changes do not alter a returned list.
          copy = new LicenseOptionSelection
          {
            LicenseOption = original.LicenseOption,
            IsChecked = original.IsChecked,
            IsEnabled = original.IsEnabled
          };
          results.Add(copy);
        }
        return results;
      }
      /// <summary>
      /// This setter accepts a list of cached license selection objects and from these reconstitues the view models preserving the order in which
      /// the cached licenseSelection objects appear.
      /// </summary>
      set
      {
        // Only the ordered list is reset. The dictionary keeps entries from earlier loads, so
        // TryGetMember can still return view models that are no longer enumerated. The old
        // handlers also stay attached.
        orderedViewModels = new List<LicenseOptionViewModel>();
        foreach (var licenseSelection in value)
        {
          CreateOrderedViewModel(licenseSelection.LicenseOption, licenseSelection.IsChecked, licenseSelection.IsEnabled);
        }
      }
    }

    /// <summary>
    /// Given the details of a license option create a child view model, setting its properties to the passed in values, append it to the ordered
    /// view model set and to the view model keyed by license identifier structures too. Assign a handler for property changed in the new instance.
    /// </summary>
    /// <param name="licenseOption"></param>
    /// <param name="isChecked"></param>
    /// <param name="isEnabled"></param>
    public void CreateOrderedViewModel(LicenseOption licenseOption, bool isChecked, bool isEnabled)
    {
      // Create a new license option view model with the new values.
      var viewModel = new LicenseOptionViewModel(licenseOption) { IsChecked = isChecked, IsEnabled = isEnabled };
      // Add a property changed handler (which forwards the inner model changes to the first class view model for scenario binding
      viewModel.PropertyChanged += (sender, args) => FirePropertyChangeFromLicenseViewModel(licenseOption.LicenseIdentifier);
      // Add it to the mapping structure
      viewModelsByLicenseIdentifier[licenseOption.LicenseIdentifier] = viewModel;
      // Add it to the ordered structure
      orderedViewModels.Add(viewModel);
    }

    #endregion

    #region IEnumerable implementation
    // implement IEnumerbale<T> and IEnumerable
    public IEnumerator<LicenseOptionViewModel> GetEnumerator()
    {
      return orderedViewModels.GetEnumerator();
    }
    IEnumerator IEnumerable.GetEnumerator()
    {
      return orderedViewModels.GetEnumerator();
    }
    #endregion
  }
}
