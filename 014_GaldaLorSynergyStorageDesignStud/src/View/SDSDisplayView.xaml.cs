/*
 * Code-behind for the SDS display view; it only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for SDSDisplayView.xaml
    /// </summary>
    public partial class SDSDisplayView : UserControl
    {
        public SDSDisplayView()
        {            
            InitializeComponent();
        }
    }
}
