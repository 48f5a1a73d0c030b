/*
 * Code-behind for a WPF user control; the constructor only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.RequirementsWorkbench.CustomApplication.View
{
    public partial class CustomApplicationInfoView : UserControl
    {
        public CustomApplicationInfoView( )
        {
            InitializeComponent( );
        }
    }
}
