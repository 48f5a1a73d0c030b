using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using Telerik.Windows.Controls.Legacy;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DataProtection
{
    /// <summary>
    /// Offers clusters when cluster mode is selected, or non-cluster-mode storage systems
    /// otherwise. The bool must come after the matching collection in the bound values.
    /// </summary>
    public class SnapMirrorNavigationConverter : IMultiValueConverter
    {
        /// <summary>
        /// Converts source values to a value for the binding target. The data binding engine calls this method when it propagates the values from source bindings to the binding target.
        /// </summary>
        /// <returns>
        /// A converted value.If the method returns null, the valid null value is used.A return value of <see cref="T:System.Windows.DependencyProperty"/>.<see cref="F:System.Windows.DependencyProperty.UnsetValue"/> indicates that the converter did not produce a value, and that the binding will use the <see cref="P:System.Windows.Data.BindingBase.FallbackValue"/> if it is available, or else will use the default value.A return value of <see cref="T:System.Windows.Data.Binding"/>.<see cref="F:System.Windows.Data.Binding.DoNothing"/> indicates that the binding does not transfer the value or use the <see cref="P:System.Windows.Data.BindingBase.FallbackValue"/> or the default value.
        /// </returns>
        /// <param name="values">The array of values that the source bindings in the <see cref="T:System.Windows.Data.MultiBinding"/> produces. The value <see cref="F:System.Windows.DependencyProperty.UnsetValue"/> indicates that the source binding has no value to provide for conversion.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        public Object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            //Treat the CompositeCollection as the source and construct a list from the items in the list if they match
            var collection = new CompositeCollection();
            ReadOnlyNotifiableCollection<Cluster> clusters = null;
            ReadOnlyNotifiableCollection<StorageSystem> storageSystems = null;

            foreach (var o in values)
            {
                // Defaults to true on each value, so a collection on its own only ever adds
                // clusters; the system list is only added when a false bool is seen.
                var clusterModeSelected = true;

                //separate the clusters, while retaining the pairing between the semaphore and the cluster collection
                if (o is ReadOnlyNotifiableCollection<Cluster>)
                    clusters = o as ReadOnlyNotifiableCollection<Cluster>;
                else if (o is ReadOnlyNotifiableCollection<StorageSystem>)
                    storageSystems = o as ReadOnlyNotifiableCollection<StorageSystem>;
                else if (o is bool)
                {
                    clusterModeSelected = (bool)o;
                    // A bool clears what came before, so the last flag decides the final contents.
                    collection.Clear();
                }

                // Clusters may be added more than once if several values follow them before a bool
                // clears the list.
                if (clusters != null && clusterModeSelected)
                    collection.Add(new CollectionContainer() { Collection = clusters });
                else if (storageSystems != null && !clusterModeSelected)
                {
                    // Systems that are in cluster mode are left out, since in cluster mode they
                    // appear through their clusters.
                    var storageSystemList = storageSystems.Where(system => !system.IsCMode);
                    collection.Add(new CollectionContainer() { Collection = storageSystemList });
                }
            }

            var view = new CollectionViewSource { Source = collection };
            return view.View;
        }

        /// <summary>
        /// Converts a binding target value to the source binding values.
        /// </summary>
        /// <returns>
        /// An array of values that have been converted from the target value back to the source values.
        /// </returns>
        /// <param name="value">The value that the binding target produces.</param><param name="targetTypes">The array of types to convert to. The array length indicates the number and types of values that are suggested for the method to return.</param><param name="parameter">The converter parameter to use.</param><param name="culture">The culture to use in the converter.</param>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Chooses the item template by model type, using the "Cluster" and "StorageSystem" resources
    /// found from the container.
    /// </summary>
    public class SnapMirrorNavigationDataTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // FindResource throws if the key is missing; the cast gives null if the resource is
            // not a DataTemplate.
            var window = container as FrameworkElement;

            if (item is Cluster)
                return window.FindResource("Cluster") as DataTemplate;

            if (item is StorageSystem)
                return window.FindResource("StorageSystem") as DataTemplate;

            // Any other item type gets no template.
            return null;
        }
    }
}
