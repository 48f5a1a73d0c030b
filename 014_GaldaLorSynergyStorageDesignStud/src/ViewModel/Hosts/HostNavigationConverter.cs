/*
 * One-way WPF converter that turns a Host into a single composite list of its virtual hosts
 * followed by its cards. Any other value, including null, yields an empty CompositeCollection.
 */
using GaldaLor.Synergy.Model.Things;
using System;
using System.Windows.Data;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Hosts {

    public class HostNavigationConverter : IValueConverter {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            var collection = new System.Windows.Data.CompositeCollection();
            if (value is Host)
            {
                Host host = value as Host;
                // CollectionContainer wraps the live collections rather than copying them, and the
                // order of these two adds puts virtual hosts before cards.
                collection.Add(new CollectionContainer() { Collection = host.VirtualHosts});
                collection.Add(new CollectionContainer() { Collection = host.Cards });
            }
            return collection;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
