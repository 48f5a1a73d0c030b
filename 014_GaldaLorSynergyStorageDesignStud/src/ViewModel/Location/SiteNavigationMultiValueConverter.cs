/*
 * Combines bound values into one navigation list: the site collection, if present, followed by one
 * DefaultSite. Sites go in through a CollectionContainer, so later changes to that collection flow
 * through. Each call builds a new DefaultSite with its own listeners, and the result is returned
 * as a collection view.
 */
using System.Linq;
using System.Windows.Data;
using System.Globalization;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Location {
    public class SiteNavigationMultiValueConverter : IMultiValueConverter {
        public object Convert(object[] values, System.Type targetType, object parameter, CultureInfo culture) {
            var composite = new CompositeCollection();
            var sites = values.Where( v => v is ReadOnlyNotifiableCollection< Site > ).FirstOrDefault();
            if( sites != null) {
                composite.Add(new CollectionContainer { Collection = sites as ReadOnlyNotifiableCollection<Site> });
            }
            // One of the values must be a SiteListViewModel; otherwise the null result is
            // dereferenced and throws.
            var model = (values.Where(v => v is SiteListViewModel).FirstOrDefault() as SiteListViewModel).ScenarioModel;
            composite.Add(new DefaultSite(model));

            var collectionViewSource = new CollectionViewSource { Source = composite };

            return collectionViewSource.View;
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new System.NotImplementedException();
        }
    }
}
