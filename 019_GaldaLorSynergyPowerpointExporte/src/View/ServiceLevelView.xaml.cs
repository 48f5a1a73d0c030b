/*
 * Code-behind for a WPF view whose base type is declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.PowerpointExporter.View {
    /// <summary>
    /// Interaction logic for ServiceLevelView.xaml
    /// </summary>
    public partial class ServiceLevelView{
        public ServiceLevelView()
        {
            // Builds the content from XAML before any further setup can use it.
            this.InitializeComponent();
        }
    }

}
