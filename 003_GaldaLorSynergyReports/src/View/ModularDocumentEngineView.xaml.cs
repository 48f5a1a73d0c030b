/*
 * Code-behind for a WPF user control whose constructor only loads the layout and bindings defined
 * in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.Reports.View
{
    /// <summary>
    /// Interaction logic for ModularDocumentEngineView.xaml
    /// </summary>
    public partial class ModularDocumentEngineView : UserControl
    {
        public ModularDocumentEngineView()
        {
            InitializeComponent();
        }
    }
}
