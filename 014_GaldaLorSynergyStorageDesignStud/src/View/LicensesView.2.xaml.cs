/*
 * Code-behind for a WPF user control with no state, event handlers or logic.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    public partial class LicensesView : UserControl
    {
        public LicensesView()
        {
            InitializeComponent();
        }
    }
}
