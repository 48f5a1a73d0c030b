using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    public class ClusterControllerNavigationDataTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Assumes the container is a FrameworkElement; any other container leaves element null
            // and the lookups throw.
            FrameworkElement element = container as FrameworkElement;

            // Group and cluster nodes use FindResource, which throws when the key is not in scope,
            // so these templates must always be reachable.
            if (item is GaldaLor.Synergy.Model.Things.Cluster)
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
            // These are more like "leaf" nodes, and as such do not have a template here.
            // but do have one in the specific ClusterControllerView. 
            else if (item is CronJob)
            {
                // TryFindResource returns null when no template is in scope, so views that lack
                // these keys fall back to the default.
                return element.TryFindResource("CronJob") as DataTemplate;
            }
            else if (item is CronJobSchedule)
            {
                return element.TryFindResource("CronJobSchedule") as DataTemplate;
            }
            else if (item is VServer)
            { 
                return element.TryFindResource("VServer") as DataTemplate;
            }
            else
            {
                return null; // default to the value of the ContentTemplate property
            }
        }
    }
}
