/*
 * Picks the item template for stack navigation by type: Stack and StackOfUnstackedShelves items
 * get the resources keyed "Stack" and "StackOfUnstackedShelves", found through the container's
 * resource lookup; any other item gets null, leaving the default template choice.
 */
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    public class StackNavigationDataTemplateSelector : DataTemplateSelector 
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var element = container as FrameworkElement;
            if (item is Stack)
            {
                return element.FindResource("Stack") as DataTemplate;
            }
            if (item is StackOfUnstackedShelves)
            {
                return element.FindResource("StackOfUnstackedShelves") as DataTemplate;
            }
            return null;
        }
    }
}
