/*
 * Turns the values of a multi-binding into one collection view of the cluster-mode storage systems
 * that belong to a cluster. Each StorageSystem collection among the values gets a derived index,
 * and each index goes into the view as its own container. Other values are ignored.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    public class ClusterControllerNavigationConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            CompositeCollection composite = new CompositeCollection();
            ReadOnlyNotifiableCollection<StorageSystem> systems = null;

            foreach (var value in values)
            {
                if ((systems = value as ReadOnlyNotifiableCollection<StorageSystem>) != null)
                {
                    // Keeps systems where IsCMode is true and Cluster is set; the derivation is
                    // left to DeriveIndex, with this converter passed along.
                    IndexOf<StorageSystem> cModeClusterSystems = DerivesIndexesFromModelIndexes.DeriveIndex<StorageSystem>(systems, system => system.IsCMode && system.Cluster != null, this);
                    if (cModeClusterSystems != null)
                    {
                        composite.Add(new CollectionContainer() { Collection = cModeClusterSystems });
                    }
                }
            }
            return new CollectionViewSource() { Source = composite }.View;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Conversion back to source values is not supported, so the binding has to be one-way.
            throw new NotSupportedException();
        }
    }
}
