using System.Windows;
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.View
{
    /// <summary>
    /// Interaction logic for StorageSystemsBrowserView.xaml
    /// </summary>
    public partial class StorageSystemsBrowserView : UserControl
    {
        public StorageSystemsBrowserView()
        {
            // InitializeComponent must run first; the view's XAML content only exists after this
            // call.
            InitializeComponent();
        }
    }
}
