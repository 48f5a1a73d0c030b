using GaldaLor.Synergy.MyPortfolio.Interface.ViewModel;
using Xunit;

namespace GaldaLor.Synergy.Tests.MyPortfolio
{
    /// <summary>
    /// The password dialog of a project import (MyPortfolio.Interface). The export's password check
    /// (PasswordCreationViewModel.SubmitButtonPressed) names a WPF MessageBox, which Mono can't
    /// load, so it is not run here.
    /// </summary>
    public class PasswordDialogTests
    {
        [Fact]
        public void AnImportPasswordIsRequiredAndCancellingDropsIt()
        {
            var confirmation = new PasswordConfirmationViewModel();
            Assert.Equal("Password is required.", confirmation["Password"]);

            confirmation.Password = "guess";
            Assert.Null(confirmation["Password"]);

            confirmation.CancelButtonCommand.Execute(null);
            Assert.False(confirmation.IsPasswordEntered);
            Assert.Equal(string.Empty, confirmation.Password);
        }
    }
}
