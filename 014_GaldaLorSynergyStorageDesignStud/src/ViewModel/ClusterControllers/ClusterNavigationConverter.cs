/*
 * Builds the navigation list as a collection view over a composite. Each Cluster collection among
 * the bound values goes in as a container, while a StorageSystem collection adds a grouping object
 * instead. Values of other types add nothing.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    public class ClusterNavigationConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            CompositeCollection composite = new CompositeCollection();

            foreach (var value in values)
            {
                ReadOnlyNotifiableCollection<Cluster> clusters = value as ReadOnlyNotifiableCollection<Cluster>;
                // A value cannot be both a Cluster and a StorageSystem collection, so at most one
                // of these casts succeeds.
                ReadOnlyNotifiableCollection<StorageSystem> all7ModeSystems = value as ReadOnlyNotifiableCollection<StorageSystem>;

                if (clusters != null)
                {
                    composite.Add(new CollectionContainer() { Collection = clusters });
                }
                else if (all7ModeSystems != null)
                {
                    // The groups below are built from the whole collection, not from these
                    // filtered sequences.
                    var sevenModeSystems = all7ModeSystems.Where(system => !system.IsCMode);
                    var unClusteredClusterModeSystems = all7ModeSystems.Where(system => system.IsCMode && system.Cluster == null);

                    // The OfType check keeps the composite to a single SevenModeSystems group even
                    // when several StorageSystem collections are bound.
                    if (sevenModeSystems != null && composite.OfType<SevenModeSystems>().Count() == 0)
                    {
                        composite.Add(new SevenModeSystems(all7ModeSystems));
                    }
                    else if (unClusteredClusterModeSystems != null)
                    {
                        composite.Add(new UnClusteredClusterModeSystems(all7ModeSystems));
                    }
                }
            }
            // Wrapping the composite in a CollectionViewSource gives the bound control a view
            // rather than the raw composite.
            CollectionViewSource viewSource = new CollectionViewSource() { Source = composite };
            return viewSource.View;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
