// Stand-in for Telerik.Windows.Controls.dll's XAML mapping: the Telerik XAML namespace names
// the Telerik.Windows.Controls CLR namespace.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
