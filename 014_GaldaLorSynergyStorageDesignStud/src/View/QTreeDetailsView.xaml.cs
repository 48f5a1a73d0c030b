/*
 * Code-behind for the qtree details view; it only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.View
{
    /// <summary>
    /// Interaction logic for QTreeDetailsView.xaml
    /// </summary>
    public partial class QTreeDetailsView : UserControl
    {
        public QTreeDetailsView()
        {
            InitializeComponent();
        }
    }
}
