/*
 * Picks the tab template for a storage system: E-Series systems get VolumeGroupsView and all
 * others get AggregatesView, both looked up as resources starting from the container element.
 */
using System.Windows;
using System.Windows.Controls;


using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageWorkBench.ViewModel
{
    public class AggregateTabViewSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            StorageSystem storageSystem = item as StorageSystem;
            if (storageSystem.IsESeries())
            {
                return element.FindResource("VolumeGroupsView") as DataTemplate;
            }
            return element.FindResource("AggregatesView") as DataTemplate; 
        }

        public AggregateTabViewSelector() { }
    }
}
