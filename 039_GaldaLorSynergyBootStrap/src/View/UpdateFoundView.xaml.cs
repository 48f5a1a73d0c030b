using System.Windows.Controls;

namespace GaldaLor.Synergy.BootStrap.View
{
    /// <summary>
    /// Interaction logic for UpdateFoundView.xaml
    /// </summary>
    public partial class UpdateFoundView : UserControl
    {
        public UpdateFoundView()
        {
            // Loads the XAML markup, which declares no content.
            InitializeComponent();
        }
    }
}
