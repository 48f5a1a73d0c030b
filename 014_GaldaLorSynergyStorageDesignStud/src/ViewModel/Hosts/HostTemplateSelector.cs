/*
 * Chooses the VirtualHost data template, looked up from the container's resources, for a Host that
 * has a ParentHost. Every other item gets null, which leaves WPF's default template choice.
 */
using GaldaLor.Synergy.Model.Things;
using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Hosts {
    public class HostTemplateSelector : DataTemplateSelector {
        override public DataTemplate SelectTemplate(object item, DependencyObject container) {
            FrameworkElement element = container as FrameworkElement;
            Host host = item as Host;
            if (host != null && host.ParentHost != null) {
                return element.FindResource("VirtualHost") as DataTemplate;
            }
            return null;
        }
    }
}
