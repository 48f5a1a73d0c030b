/*
 * Backs the controller options screen; the constructor loads the markup and adds no other logic.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ControllerOptionsView.xaml.
    /// </summary>
    public partial class ControllerOptionsView : UserControl
    {
        public ControllerOptionsView()
        {
            InitializeComponent();
        }
    }
}
