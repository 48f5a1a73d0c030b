using System;
using GaldaLor.Synergy.Model.Things;
using System.Windows.Data;
using System.Linq;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ThirdPartyStorage
{
    /* Creates a CollectionContainer for each DriveSet in an Array so that all drives are presented (ungrouped) in a DataGrid */
    public class ThirdPartyDrivesConverter : IValueConverter
    {
        private static readonly ConditionalWeakTable<ThirdPartyArray, CompositeCollection> Composites = new ConditionalWeakTable<ThirdPartyArray, CompositeCollection>();
        /// <summary>
        /// Builds one CompositeCollection holding a CollectionContainer per drive set, so the grid
        /// shows every drive of the array as a single flat list. Anything that is not a
        /// ThirdPartyArray gets an empty collection.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            CompositeCollection collection = new CompositeCollection();
            if (!(value is ThirdPartyArray)) return collection;

            var array = value as ThirdPartyArray;
            CompositeCollection cached;
            if (Composites.TryGetValue(array, out cached)) return cached;
            Composites.Add(array, collection);
            // The handler keeps the composite in step with drive sets added later. It inserts at
            // the same index, so container order matches drive set order. Only the first new item
            // of an Add is read; any other change rebuilds the containers, as the composite is reused.
            array.ThirdPartyDriveSets.CollectionChanged += delegate(object s, NotifyCollectionChangedEventArgs e)
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        collection.Insert(e.NewStartingIndex, new CollectionContainer { Collection = ((ThirdPartyDriveSet) e.NewItems[0]).Drives });
                        break;
                    default:
                        collection.Clear();
                        array.ThirdPartyDriveSets.ToList().ForEach(driveset => collection.Add(new CollectionContainer { Collection = driveset.Drives }));
                        break;
                }
            };
            // The existing sets are added after the handler is attached. ToList takes a snapshot,
            // so the collection is not enumerated while it is being changed.
            array.ThirdPartyDriveSets.ToList().ForEach(driveset => collection.Add(new CollectionContainer { Collection = driveset.Drives }));
            return collection;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class ThirdPartyDrivesDataTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Only ThirdPartyDrive items get the "ThirdPartyDrive" template, looked up from the
        /// container's resources. Every other item gets null.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var element = container as FrameworkElement;

            if (item is ThirdPartyDrive)
                return element.FindResource("ThirdPartyDrive") as DataTemplate;

            return null;
        }
    }
}
