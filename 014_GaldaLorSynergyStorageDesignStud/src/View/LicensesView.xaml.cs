/*
 * Backs the controller licences screen, whose constructor just loads the XAML-defined content.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for LicensesView.xaml.
    /// </summary>
    public partial class LicensesView : UserControl
    {
        public LicensesView()
        {
            InitializeComponent();
        }
    }
}
