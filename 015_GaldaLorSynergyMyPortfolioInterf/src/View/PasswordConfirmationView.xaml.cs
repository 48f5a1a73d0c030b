using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.MyPortfolio.Interface.ViewModel;

namespace GaldaLor.Synergy.MyPortfolio.Interface.View
{
    /// <summary>
    /// Asks for the password of a protected project file being imported. A PasswordBox can't be
    /// bound, so its text is handed to the view model as it changes.
    /// </summary>
    public partial class PasswordConfirmationView : UserControl
    {
        public PasswordConfirmationView()
        {
            InitializeComponent();
        }

        private void PasswordChanged(object sender, RoutedEventArgs e)
        {
            ((PasswordConfirmationViewModel)DataContext).Password = Password.Password;
        }
    }
}
