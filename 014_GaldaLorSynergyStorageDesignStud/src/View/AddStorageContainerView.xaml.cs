/*
 * Backs a drive confirmation dialog control; its constructor only loads the markup that defines
 * the dialog's content.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AddDriveConfirmDialogView.xaml
    /// </summary>
    public partial class AddDriveConfirmDialogView : UserControl
    {
        public AddDriveConfirmDialogView()
        {
            this.InitializeComponent();
        }
    }
}
