using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.MyPortfolio.Interface.ViewModel;

namespace GaldaLor.Synergy.MyPortfolio.Interface.View
{
    /// <summary>
    /// Asks for a password, twice, for an exported project. A PasswordBox can't be bound, so its
    /// text is handed to the view model as it changes.
    /// </summary>
    public partial class PasswordCreationView : UserControl
    {
        public PasswordCreationView()
        {
            InitializeComponent();
        }

        private void PasswordChanged(object sender, RoutedEventArgs e)
        {
            var viewModel = (PasswordCreationViewModel)DataContext;
            viewModel.Password = Password.Password;
            viewModel.ConfirmPassword = ConfirmPassword.Password;
        }
    }
}
