using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    /// <summary>
    /// Multivalue converter for lif clusters.
    /// This merges the Clusters from the controller with the one orphan for each lif in the parameters 
    /// so that each lif clusters collection view has a cluster to default to.  Fixes bug 54564.
    /// </summary>
    public class LIFClustersMultiValueConverter : IMultiValueConverter
    {
        /// <summary>
        /// Convert method.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            CompositeCollection compositeCollection = new CompositeCollection();
            
            // Only the first value of this exact collection type is used. If it is missing, the
            // view holds only the orphan entry.
            var clusters = values.Where(v=> v is ReadOnlyNotifiableCollection<Cluster>).FirstOrDefault();
            if (clusters != null)
            {
                compositeCollection.Add(new CollectionContainer { Collection = (clusters as ReadOnlyNotifiableCollection<Cluster>) });
            }

            // scenarioModel may be null when no value is a ScenarioModel, and it is passed on to
            // LIFOrphanage as null.
            var scenarioModel = values.Where(v=>v is ScenarioModel).FirstOrDefault() as ScenarioModel;
            // The orphan is always added after the clusters, so every interface has at least one
            // entry to select.
            compositeCollection.Add(new LIFOrphanage(scenarioModel));

            // The result is wrapped in a view so each binding gets its own current item over the
            // merged list.
            return new CollectionViewSource { Source = compositeCollection }.View;
        }

        /// <summary>
        /// Convert back. 
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
