/*
 * Constructs a WPF view whose content is defined entirely in XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.PowerpointExporter.View {
    /// <summary>
    /// Interaction logic for SoftwareLicenseView.xaml
    /// </summary>
    public partial class SoftwareLicenseView {
        public SoftwareLicenseView()
        {
            // Must run first in the constructor so named elements exist afterwards.
            InitializeComponent();
        }
    }
}
