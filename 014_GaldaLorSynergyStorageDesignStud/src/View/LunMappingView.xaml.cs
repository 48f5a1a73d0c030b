/*
 * Code-behind for a WPF user control that only loads the content declared in its XAML.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for LunMappingView.xaml
    /// </summary>
    public partial class LunMappingView : UserControl
    {
        public LunMappingView()
        {
            this.InitializeComponent();
        }
    }
}
