/*
 * Chooses the navigation template for a volume's child: a Qtree maps to the resource keyed
 * "Qtree", a Lun to "Lun", anything else to null.
 */
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    public class VolumeNavigationDataTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var element = container as FrameworkElement;

            // FindResource searches from the container outward and throws if no resource has the
            // key.
            if (item is Qtree)
            {
                return element.FindResource("Qtree") as DataTemplate;
            }
            else if (item is Lun)
            {
                return element.FindResource("Lun") as DataTemplate;
            }

            return null;
        }
    }
}
