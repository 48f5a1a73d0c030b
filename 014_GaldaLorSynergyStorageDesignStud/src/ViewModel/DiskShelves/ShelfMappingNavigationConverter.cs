/*
 * Merges every ReadOnlyNotifiableCollection<Stack> found among a multi-binding's values into one
 * CompositeCollection and returns a view over it, so several stack lists can feed a single list
 * control; values of any other type, including null, are skipped.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using Stack = GaldaLor.Synergy.Model.Things.Stack;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    [AutoNotifyPropertyChanged]
    public class ShelfMappingNavigationConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            CompositeCollection collection = new CompositeCollection();
            foreach (var value in values)
            {
                var ShelveMapping = value as ReadOnlyNotifiableCollection<Stack>;
                if (ShelveMapping != null)
                {
                    // A CollectionContainer makes the collection itself a member of the composite
                    // instead of copying its items into it.
                    collection.Add(new CollectionContainer() { Collection = ShelveMapping });
                }
            }

            CollectionViewSource cvs = new CollectionViewSource() { Source = collection };
            
            // With no matching value the result is a view over an empty composite, not null.
            return cvs.View;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
