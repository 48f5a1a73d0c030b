/*
 * Supports the controller PCI card screen; construction only loads the XAML layout defined for it.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ControllerPCICardsView.xaml.
    /// </summary>
    public partial class ControllerPCICardsView : UserControl
    {
        public ControllerPCICardsView()
        {
            InitializeComponent();
        }
    }
}
