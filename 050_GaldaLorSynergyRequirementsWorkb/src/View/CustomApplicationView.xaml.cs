/*
 * Code-behind for the custom-application user control, whose constructor only loads its XAML
 * markup.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.RequirementsWorkbench.CustomApplication.View
{
    public partial class CustomApplicationView : UserControl
    {
        public CustomApplicationView( )
        {
            InitializeComponent( );
        }
    }
}
