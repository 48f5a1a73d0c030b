// Stand-in for Telerik.Windows.Controls.RibbonView.dll: RadRibbonWindow on WPF's Window, and
// RadRibbonView/RadRibbonTab on TabControl/TabItem (a ribbon is a row of tabs).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]

namespace Telerik.Windows.Controls
{
    public class RadRibbonWindow : Window
    {
        public static readonly DependencyProperty IconVisibilityProperty =
            DependencyProperty.Register("IconVisibility", typeof(Visibility), typeof(RadRibbonWindow), new PropertyMetadata(Visibility.Visible));

        /// <summary>Whether the title bar shows the window's icon.</summary>
        public Visibility IconVisibility
        {
            get { return (Visibility)GetValue(IconVisibilityProperty); }
            set { SetValue(IconVisibilityProperty, value); }
        }
    }

    public class RadRibbonView : TabControl
    {
    }

    public class RadRibbonTab : TabItem
    {
    }
}

namespace Telerik.Windows.Controls.RibbonView
{
    // Only the namespace is named by the code (a using with nothing taken from it).
    internal static class NamespaceMarker
    {
    }
}
