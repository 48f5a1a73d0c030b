/*
 * Chooses the navigation tree template for an item from its runtime type, looking up a resource
 * whose key is the type's name through the container element. Types are tested in a fixed order,
 * and an item of any other type gets null.
 */
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.AccessControls
{
    public class ClusterControllerNavigationDataTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            // Cluster and the two system groups are looked up with FindResource, which throws when
            // the key is missing. The later types use TryFindResource, which returns null instead.
            if (item is Cluster)
            {
                return element.FindResource("Cluster") as DataTemplate;
            }
            else if (item is SevenModeSystems)
            {
                return element.FindResource("SevenModeSystems") as DataTemplate;
            }
            else if (item is UnClusteredClusterModeSystems)
            {
                return element.FindResource("UnClusteredClusterModeSystems") as DataTemplate;
            }
            else if (item is VServer)
            {
                return element.TryFindResource("VServer") as DataTemplate;
            }
            else if (item is Unassigned)
            {
                return element.TryFindResource("Unassigned") as DataTemplate;
            }
            else if (item is Volume)
            {
                return element.TryFindResource("Volume") as DataTemplate;
            }

            return null;
        }
    }
}
