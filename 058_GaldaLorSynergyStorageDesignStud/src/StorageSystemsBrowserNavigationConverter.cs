/*
 * Multi-value converter that builds a collection view over the volumes in the first bound value.
 * It keeps only volumes whose ConstituentRole is NotConstituent and ignores every other bound
 * value.
 */
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary
{
    public class StorageSystemsBrowserNavigationConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            CompositeCollection compositeCollection = new CompositeCollection();

            // When the first value is not this collection type, nothing is added and the returned
            // view is empty.
            if (values[0] is ReadOnlyNotifiableCollection<Volume>)
            {
                // Where filters lazily when the container enumerates it. The filtered sequence
                // raises no change events, so new volumes only show up when the binding converts
                // again.
                IEnumerable<Volume> nonCompositeVolumes =
                    ((ReadOnlyNotifiableCollection<Volume>)values[0]).Where(vol => vol.ConstituentRole == ConstituentRoleType.NotConstituent);
                compositeCollection.Add(new CollectionContainer()
                                            {
                                                Collection = nonCompositeVolumes
                                            });
            }


            // Wrapping the composite in a CollectionViewSource lets the binding target receive an
            // ICollectionView rather than the raw collection.
            var cvs = new CollectionViewSource();
            cvs.Source = compositeCollection;
            return cvs.View;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }


    }
}
