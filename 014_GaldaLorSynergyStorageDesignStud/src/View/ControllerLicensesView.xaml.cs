/*
 * Code-behind for the licence list view. The constructor only loads the XAML grid, and the view
 * model handles sizing and deletion.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for ControllerLicensesView.xaml
    /// </summary>
    public partial class ControllerLicensesView : UserControl
    {
        #region Constructors

        public ControllerLicensesView()
        {
            InitializeComponent();
        }

        #endregion Constructors
    }
}
