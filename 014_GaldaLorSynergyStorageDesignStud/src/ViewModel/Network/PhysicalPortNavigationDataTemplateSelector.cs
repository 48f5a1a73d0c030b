/*
 * Picks the data template for a physical port by the kind of device that owns it, looking the
 * template up through the container element's resources.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    public class PhysicalPortNavigationDataTemplateSelector : DataTemplateSelector
    {    
        public override DataTemplate SelectTemplate(Object item, DependencyObject container)
        {
            var element = container as FrameworkElement;

            // A port on a Switch takes the "SwitchPort" resource and a port on a Host takes
            // "HostPort"; FindResource throws if the key cannot be found.
            if (item is PhysicalPortBase && ((PhysicalPortBase)item).Controller is Switch)
                return element.FindResource("SwitchPort") as DataTemplate;
            
            if (item is PhysicalPortBase && ((PhysicalPortBase)item).Controller is Host)
                return element.FindResource("HostPort") as DataTemplate;

            // Items that are not such ports get null, leaving WPF's default template choice.
            return null;
        }
    }
}
