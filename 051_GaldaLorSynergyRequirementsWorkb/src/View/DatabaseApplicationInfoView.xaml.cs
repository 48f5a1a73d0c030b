/*
 * Code-behind for a WPF user control; its constructor loads the control's XAML-defined layout
 * through InitializeComponent.
 */
#region Using Directives

using System.Windows.Controls;

#endregion

namespace GaldaLor.Synergy.RequirementsWorkbench.DatabaseApplication.View
{
    public partial class DatabaseApplicationInfoView : UserControl
    {
        #region Constructors

        public DatabaseApplicationInfoView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
