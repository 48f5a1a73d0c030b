/*
 * Code-behind for a WPF user control; InitializeComponent in the constructor builds the layout
 * declared in XAML.
 */
#region Using Directives

using System.Windows.Controls;

#endregion

namespace GaldaLor.Synergy.RequirementsWorkbench.DatabaseApplication.View
{
    public partial class DatabaseView : UserControl
    {
        #region Constructors
        public DatabaseView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
