/*
 * Code-behind for a WPF user control; the constructor's InitializeComponent call builds its
 * XAML-declared layout.
 */
#region Using Directives

using System.Windows.Controls;

#endregion

namespace GaldaLor.Synergy.RequirementsWorkbench.DatabaseApplication.View
{
    public partial class DatabaseSizeView : UserControl
    {
        #region Constructors

        public DatabaseSizeView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
