/*
 * Presents a collection of shelves sorted ascending by Number, wrapped in a CompositeCollection
 * and returned as a fresh view for binding.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    public class ShelvesConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            CompositeCollection collection = new CompositeCollection();
            
            // GetDefaultView returns the one shared default view for that collection, so the sort
            // added next also affects every other binding that uses its default view.
            ICollectionView shelvesSortedOnNumber  = CollectionViewSource.GetDefaultView(value as ReadOnlyNotifiableCollection<Shelf>);
            // The sort key is a property name given as a string, so it must match Shelf's property
            // name.
            shelvesSortedOnNumber.SortDescriptions.Add(new SortDescription("Number", ListSortDirection.Ascending));
            collection.Add(new CollectionContainer() { Collection = shelvesSortedOnNumber });

            CollectionViewSource cvs = new CollectionViewSource() { Source = collection };
            return cvs.View;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }


        #endregion
    }
}
