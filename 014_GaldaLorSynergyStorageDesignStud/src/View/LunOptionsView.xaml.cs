/*
 * Code-behind for a WPF user control; everything it shows and binds is declared in its XAML.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for LunOptionsView.xaml
    /// </summary>
    public partial class LunOptionsView : UserControl
    {
        public LunOptionsView()
        {
            this.InitializeComponent();
        }
    }
}
