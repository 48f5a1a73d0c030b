/*
 * Code-behind for a WPF user control that adds no logic beyond loading the content declared in its
 * XAML.
 */
using System.Windows.Controls;
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View.StorageContainers
{
    /// <summary>
    /// Interaction logic for CapacityToolTip.xaml
    /// </summary>
    public partial class CapacityToolTip : UserControl
    {
        public CapacityToolTip()
        {
            this.InitializeComponent();
        }
    }
}
