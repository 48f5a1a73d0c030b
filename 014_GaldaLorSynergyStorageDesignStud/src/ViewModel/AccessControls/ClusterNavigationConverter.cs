/*
 * Merges the values of a multi-binding into one CompositeCollection for the cluster navigation
 * tree and returns a view over it. Each value is handled by its type. A cluster collection is
 * added as a nested container. A storage-system collection becomes one grouping node. A
 * ScenarioModel contributes an Unassigned node that is present only while it has content. Values
 * of any other type are ignored.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Data;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;
using System.ComponentModel;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    public class ClusterNavigationConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            var compositeCollection = new CompositeCollection();

            foreach (var value in values)
            {
                var clusters = value as ReadOnlyNotifiableCollection<Cluster>;
                var storageSystems = value as ReadOnlyNotifiableCollection<StorageSystem>;
                var scenarioModel = value as ScenarioModel;

                if (clusters != null)
                {
                    // The CollectionContainer nests the cluster collection itself rather than
                    // copying its current items into the composite.
                    compositeCollection.Add(new CollectionContainer() { Collection = clusters });
                }
                else if (storageSystems != null)
                {
                    // Both queries are deferred and a LINQ query is never null, so the branch
                    // below depends only on whether a SevenModeSystems node is already present.
                    // The first storage-system collection seen adds a SevenModeSystems node; a
                    // later one adds an UnClusteredClusterModeSystems node.
                    var sevenModeExists = from system in storageSystems where system.IsCMode == false select system;
                    var unClusteredC = from system in storageSystems where system.IsCMode == true && system.Cluster == null select system;

                    if (sevenModeExists != null && ((from systems in compositeCollection.OfType<SevenModeSystems>()
                                                     select systems).Count()) == 0)
                    {
                        compositeCollection.Add(new SevenModeSystems(storageSystems));
                    }
                    else if (unClusteredC != null)
                    {
                        compositeCollection.Add(new UnClusteredClusterModeSystems(storageSystems));
                    }

                }
                else if (scenarioModel != null)
                {
                 
                    // The handler keeps the node's presence in step with Unassigned.Any after
                    // conversion: the node is added when it gains content and removed when it
                    // loses it. The Contains checks ensure it is never added twice.
                    var unassigned = new Unassigned(scenarioModel);

                    (unassigned as INotifyPropertyChanged).PropertyChanged += delegate
                    {
                        if (unassigned.Any)
                        {
                            if (!compositeCollection.Contains(unassigned))
                            {
                                compositeCollection.Add(unassigned);
                            }
                        }
                        else 
                        {
                            if (compositeCollection.Contains(unassigned))
                            {
                                compositeCollection.Remove(unassigned);
                            }
                        }
                    };

                    if (unassigned.Any)
                    {
                        compositeCollection.Add(unassigned);
                    }
                }
            }

            // Returning the CollectionViewSource's view gives the bound control a collection view
            // over the composite rather than the raw collection.
            var viewSource = new CollectionViewSource();
            viewSource.Source = compositeCollection;
            return viewSource.View;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
