/*
 * A plain WPF user control whose content all comes from its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    public partial class ControllerCabinetPositionView : UserControl
    {
        public ControllerCabinetPositionView()
        {
            // Loads the markup; named elements exist only after this call returns.
            InitializeComponent();
        }
    }
}
