/*
 * Code-behind for a WPF user control; its only code is a constructor that loads the XAML-defined
 * layout through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for VirtualizationWelcomeView.xaml
    /// </summary>
    public partial class VirtualizationWelcomeView : UserControl
    {
        public VirtualizationWelcomeView()
        {
            InitializeComponent();
        }
    }
}
