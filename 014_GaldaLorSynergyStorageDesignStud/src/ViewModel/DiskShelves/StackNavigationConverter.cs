/*
 * Builds the items shown in stack navigation: the first ReadOnlyNotifiableCollection<Stack> among
 * the multi-binding values, then a StackOfUnstackedShelves for the storage system's unstacked
 * shelves, then, for an embedded system, one more for its embedded shelves. They are merged in
 * that order into a CompositeCollection and returned as a view, so real Stack items and
 * StackOfUnstackedShelves groups sit side by side, the two types
 * StackNavigationDataTemplateSelector handles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using Stack = GaldaLor.Synergy.Model.Things.Stack;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    public class StackNavigationConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            CompositeCollection collection = new CompositeCollection();

            // Only the first stack collection is used; any further ones among the values are
            // ignored.
            var stacks =
                values.Where(v => v is ReadOnlyNotifiableCollection<Stack>).
                    FirstOrDefault();
            if (stacks != null)
            {
                collection.Add(new CollectionContainer() { Collection = stacks as ReadOnlyNotifiableCollection<Stack> });        
            }

            // A StorageSystem may be missing among the values; without one, the unstacked
            // groups are left out.
            var storageSystem = values.Where(v => v is StorageSystem).FirstOrDefault() as StorageSystem;

            if (storageSystem != null)
                collection.Add(new StackOfUnstackedShelves(storageSystem, storageSystem.UnstackedShelves,false));
            if (storageSystem != null && storageSystem.IsEmbedded())
            {
                // Shelves whose IsEmbedded is true are taken from all the system's shelves through
                // DeriveIndex, and the group is marked true so its Description uses the embedded
                // label.
                var embeddedShelves = storageSystem.Shelves.DeriveIndex(shelf => shelf.IsEmbedded, this);

                collection.Add(new StackOfUnstackedShelves(storageSystem, embeddedShelves, true));
            }

            CollectionViewSource cvs = new CollectionViewSource() { Source = collection };
            return cvs.View;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion

     }
}
