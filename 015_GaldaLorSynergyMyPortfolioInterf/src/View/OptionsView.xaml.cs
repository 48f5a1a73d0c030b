using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.MyPortfolio.Interface.ViewModel;

namespace GaldaLor.Synergy.MyPortfolio.Interface.View
{
    /// <summary>
    /// The Options dialog: saved sign-in, capacity units and display choices. A PasswordBox can't
    /// be bound, so its text is handed to the view model as it changes.
    /// </summary>
    public partial class OptionsView : UserControl
    {
        public OptionsView()
        {
            InitializeComponent();
        }

        private void PasswordChanged(object sender, RoutedEventArgs e)
        {
            ((OptionsViewModel)DataContext).Password = Password.Password;
        }
    }
}
