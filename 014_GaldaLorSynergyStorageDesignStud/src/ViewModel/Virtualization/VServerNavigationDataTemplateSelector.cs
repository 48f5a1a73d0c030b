/*
 * Chooses the navigation tree template by item type. VServer items get the "VServer" resource,
 * VServerUnassigned items get the "VServerUnassigned" resource, and anything else gets null.
 * Resources are looked up with FindResource, starting from the container.
 */
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Virtualization
{
    public class VServerNavigationDataTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var ele = container as FrameworkElement;
            if (item is VServer)
            {
                return ele.FindResource("VServer") as DataTemplate;
            }
            if (item is VServerUnassigned)
            {
                return ele.FindResource("VServerUnassigned") as DataTemplate;
            }

            return null;
        }
    }
}
