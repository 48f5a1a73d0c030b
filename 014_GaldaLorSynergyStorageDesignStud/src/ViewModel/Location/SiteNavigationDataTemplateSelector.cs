/*
 * Picks the navigation template by item type: the "Site" resource for a Site and the "DefaultSite"
 * resource for a DefaultSite. The container is assumed to be a FrameworkElement, and FindResource
 * throws if the key is not in scope.
 */
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Location {
    
    public class SiteNavigationDataTemplateSelector : DataTemplateSelector {
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            var element = container as FrameworkElement;

            if (item is Site) {
                return element.FindResource("Site") as DataTemplate;
            }

            if (item is DefaultSite) {
                return element.FindResource("DefaultSite") as DataTemplate;
            }

            // Returning null lets WPF use its default presentation for other items.
            return null;
        }
    }
}
