/*
 * Picks the navigation template for an item: a VServer gets the resource keyed "VServer", an
 * UnAssignedCmodeVolumes gets "UnAssignedCmodeVolumes", and anything else gets null.
 */
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    public class VServerNavigationTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var element = container as FrameworkElement;

            if (item is VServer)
            {
                return element.FindResource("VServer") as DataTemplate;
            }
            if (item is UnAssignedCmodeVolumes)
            {
                return element.FindResource("UnAssignedCmodeVolumes") as DataTemplate;
            }
            // Any other item type gets no template from this selector.
            return null;
        }
    }
}
