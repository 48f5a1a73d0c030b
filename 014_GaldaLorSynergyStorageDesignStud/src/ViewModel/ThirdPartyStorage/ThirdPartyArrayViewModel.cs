/*
 * Editor view model for a third-party array that offers vendor and model choice lists from the
 * loaded VSeries third-party storage support data. It listens to the array's PropertyChanged so
 * that the dependent list is announced again when the vendor or model changes, and it creates the
 * array editor view.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ThirdPartyStorage
{
    [AutoNotifyPropertyChanged]
    public class ThirdPartyArrayViewModel : ThirdPartyStorageViewModelBase
    {
        public ThirdPartyArrayViewModel(ThirdPartyArray array)
        {
            Array = array;
            Array.PropertyChanged += OnThirdPartyArrayPropertyChanged;
        }

        private void OnThirdPartyArrayPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A new vendor changes which models match, so Models is raised; a model change raises
            // Vendors.
            if (e.PropertyName == "ThirdPartyVendor")
            {
                OnPropertyChanged("Models");
            }
            if (e.PropertyName == "ThirdPartyModel")
            {
                OnPropertyChanged("Vendors");
            }
        }

        public override System.Windows.Controls.UserControl CreateView()
        {
            return new View.ThirdPartyStorage.ThirdPartyArrayView();
        }

        public ThirdPartyArray Array { get;  private set; }

        public IEnumerable<string> Vendors
        {
            get
            {
                // Distinct collapses vendor names that repeat across support entries.
                return LazyDataManagerLoader.DataManager.VSeriesThirdPartyStorageSupport.Select(v => v.VendorName).Distinct();
            }
        }

        public IEnumerable<string> Models
        {
            get
            {
                // Equals is called on each entry's VendorName, so while the array's
                // ThirdPartyVendor is null no model matches.
                return LazyDataManagerLoader.DataManager.VSeriesThirdPartyStorageSupport.Where(v => v.VendorName.Equals(Array.ThirdPartyVendor)).Select(v => v.ModelName);
            }
        }
    }
}
