/*
 * Code-behind for the parameters user control; its constructor just loads the XAML layout.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.RequirementsWorkbench.CustomApplication.View
{
    public partial class CustomApplicationParametersView : UserControl
    {
        public CustomApplicationParametersView( )
        {
            InitializeComponent( );
        }
    }
}
