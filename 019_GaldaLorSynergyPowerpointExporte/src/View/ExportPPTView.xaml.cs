/*
 * Code-behind for a WPF user control whose layout is defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.PowerpointExporter.View
{
    /// <summary>
    /// Interaction logic for ExportPPTView.xaml
    /// </summary>
    public partial class ExportPPTView : UserControl
    {
        public ExportPPTView()
        {
            // Loads the XAML markup; named elements stay unset until this call.
            InitializeComponent();
        }
    }
}
