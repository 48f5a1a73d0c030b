/*
 * Supports the controller onboard port screen; its behaviour comes from the markup that the
 * constructor loads.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ControllerOnboardPortView.xaml.
    /// </summary>
    public partial class ControllerOnboardPortView : UserControl
    {
        public ControllerOnboardPortView()
        {
            InitializeComponent();
        }
    }
}
