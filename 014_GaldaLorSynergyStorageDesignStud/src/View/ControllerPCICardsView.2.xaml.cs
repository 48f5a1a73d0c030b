/*
 * A WPF user control whose constructor builds the visual tree declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    public partial class ControllerPCICardsView : UserControl
    {
        public ControllerPCICardsView()
        {
            InitializeComponent();
        }
    }
}
