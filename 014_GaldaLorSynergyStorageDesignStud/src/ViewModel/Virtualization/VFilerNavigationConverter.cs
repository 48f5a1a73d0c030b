using System.Globalization;
using System.Windows.Data;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using System.Windows;
using System;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    /// <summary>
    /// Merges volume and qtree collections from a multi-binding into one view, keeping the order
    /// the bindings were passed in.
    /// </summary>
    public class VFilerNavigationConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter,
                              CultureInfo culture)
        {
            // Create an instance of CompositeCollection.
            CompositeCollection compositeCollection = new CompositeCollection();

            // Add each collection in the incoming array to the composite collection.
            // Collection displayed in order params were passed in.
            foreach (var value in values)
            {
                // Cast incoming value.
                ReadOnlyNotifiableCollection<Volume> volumes =
                value as ReadOnlyNotifiableCollection<Volume>;
                // A value that is neither collection, such as an unset binding value at design
                // time, is skipped rather than added.
                ReadOnlyNotifiableCollection<Qtree> trees =
                value as ReadOnlyNotifiableCollection<Qtree>;

                // Incoming collection not populated.
                // This occurs at design time.
                if (volumes != null)
                {
                    // Add volume to the composite collection.
                    compositeCollection.Add(new CollectionContainer { Collection = volumes });
                }
                else if (trees != null)
                {
                    // Add qtree to the composite collection.
                    compositeCollection.Add(new CollectionContainer { Collection = trees });

                }
            }
            // Wrapping in a CollectionViewSource gives the target a collection view over the
            // composite rather than the raw composite.
            CollectionViewSource _source = new CollectionViewSource { Source = compositeCollection };
            return _source.View;
        }

        /// <summary>
        /// One-way only; binding this converter TwoWay throws on any write back.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
                                    CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
