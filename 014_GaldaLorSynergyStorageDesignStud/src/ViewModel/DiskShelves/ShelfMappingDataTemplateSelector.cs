/*
 * Chooses how a shelf mapping item is displayed: Bridge and ShelfModuleDetails items each get a
 * data template found by key in the container's resources.
 */
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    public class ShelfMappingDataTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var element = container as FrameworkElement;
            if (item is Bridge)
            {
                return element.FindResource("Bridge") as DataTemplate;
            }
            if (item is ShelfModuleDetails)
            {
                return element.FindResource("ShelfModule") as DataTemplate;
            }

            // Any other item gets null, which leaves WPF its default presentation.
            return null;
        }
    }
}
