// The Add Storage System dialog's content: the ASUP search-and-parse control hosted in WPF, with a
// Close button that runs CloseDialogBox.
using System.Windows;
using GaldaLor.Synergy.Core.ViewModelSupport;

namespace GaldaLor.Synergy.SEA.View
{
    public partial class AddStorageSystems
    {
        public AddStorageSystems(System.Windows.Forms.Control control)
        {
            InitializeComponent();
            Host.Child = control;
        }

        public ComposableCommand CloseDialogBox { get; set; }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            if (CloseDialogBox != null)
            {
                CloseDialogBox.Execute(null);
            }
        }
    }
}
