/*
 * A WPF user control whose layout and behaviour all live in its XAML.
 */
using System.Windows.Controls;
using System.Windows;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    public partial class AddDriveConfirmDialogView : UserControl
    {
        public AddDriveConfirmDialogView()
        {
            InitializeComponent();
        }
    }
}
