/*
 * Supports the screen that sets a controller's cabinet position; construction loads the XAML
 * layout, and no other logic lives here.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ControllerCabinetPositionView.xaml.
    /// </summary>
    public partial class ControllerCabinetPositionView : UserControl
    {
        public ControllerCabinetPositionView()
        {
            InitializeComponent();
        }
    }
}
