using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.MyPortfolio.Interface.Properties;
using System.Windows;
using System.ComponentModel.DataAnnotations;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    using Resources = GaldaLor.Synergy.MyPortfolio.Interface.Properties.Resources;

    /// <summary>
    /// View Model class for password entry dialog box.
    /// </summary>
    public class PasswordCreationViewModel: BaseViewModel, IHaveOnPropertyChangedMethod
    {
        #region Data Members

        private string password;
        private string confirmPassword;
        private bool isPasswordMatch;

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor: Initializes a new instance of the PasswordCreationViewModel class.
        /// </summary>
        public PasswordCreationViewModel()
        {
            // The fields are set directly here, so no change notification or validation refresh
            // runs while the dialog is being built.
            AssignEmptyValueToProperties();
        }        

        #endregion

        #region Properties

        /// <summary>
        /// This property tells whether the password entered is a match or not.
        /// True if entered passwords are a match, otherwise false
        /// </summary>
        public Boolean IsPasswordMatch
        {
            get
            {
                return this.isPasswordMatch;
            }
            private set
            {
                this.isPasswordMatch = value;
            }
        }

        /// <summary>
        /// Gets or sets the close dialog box.
        /// </summary>
        public ComposableCommand CloseDialogBox { get; set; }

        /// <summary>
        /// Gets the submit button command.
        /// </summary>
        public ComposableCommand SubmitButtonCommand { get; private set; }

        /// <summary>
        /// Gets the cancel button command.
        /// </summary>
        public ComposableCommand CancelButtonCommand { get; private set; }
        
        /// <summary> Gets or sets the password
        /// contains info about Password of Synergy .</summary>
        [Required(ErrorMessage = "Password is required.")]
        public string Password
        {
            get
            {
                return password;
            }

            set
            {
                password = value;
                // Every edit raises change notices for Error and IsValid, so the bound view
                // rechecks both fields after each keystroke.
                CanAdd();
            }
        }

        /// <summary> Gets or sets the confirmation of the password.</summary>
        [Required(ErrorMessage = "Confirm Password is required.")]
        public string ConfirmPassword
        {
            get
            {
                return confirmPassword;
            }

            set
            {
                confirmPassword = value;
                CanAdd();
            }
        }
        /// <summary>
        /// Gets  string representation of property based on property name provided
        /// </summary>
        /// <param name="propertyName">
        ///  This function returns a string representation of any property through the indexer.
        ///  The table  shows the valid values of this indexer:
        ///  ValidationString
        /// </param>
        public override string this[string propertyName]
        {
            get
            {
                // MemberName selects which property's attributes TryValidateProperty checks, so it
                // has to match the name the view asks for.
                var context = new ValidationContext(this, null, null) { MemberName = propertyName };
                var errors = new List<ValidationResult>();
                // The match is exact and case-sensitive; any other name, including null or an
                // unknown property, is validated as ConfirmPassword.
                if ("Password".Equals(propertyName))
                {
                    if (Validator.TryValidateProperty(this.Password, context, errors))
                    {
                        // Null, not an empty string, signals no error to the binding.
                        return null;
                    }
                    // Multiple messages are joined one per line so each appears on its own row.
                    return string.Join(Environment.NewLine, errors.Select(x => x.ErrorMessage));
                }
                else
                {
                    if (Validator.TryValidateProperty(this.ConfirmPassword, context, errors))
                    {
                        return null;
                    }
                    return string.Join(Environment.NewLine, errors.Select(x => x.ErrorMessage));
                }
            }
        }
        #endregion

        #region private Methods

        /// <summary>
        /// Assigns empty value to properties.
        /// </summary>
        private void AssignEmptyValueToProperties()
        {
            password = string.Empty;
            confirmPassword = string.Empty;
            // The commands exist once the constructor returns, so bindings made afterwards find
            // them set.
            AttachCommands();
        }

        /// <summary>
        /// Cans the add.
        /// </summary>
        private void CanAdd()
        {
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("Error");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("IsValid");
        }

        /// <summary>
        /// Attach the commands.
        /// </summary>
        private void AttachCommands()
        {
            SubmitButtonCommand = new ComposableCommand(new Action(SubmitButtonPressed));
            CancelButtonCommand = new ComposableCommand(new Action(CancelButtonPressed));
        }

        /// <summary>
        /// Submits the button pressed.
        /// </summary>
        private void SubmitButtonPressed()
        {
            // The flag is reset first, so a failed attempt after an earlier success reads false.
            IsPasswordMatch = false;
            // The comparison is ordinal-insensitive to nothing: it is case-sensitive, so "Abc" and
            // "abc" count as a mismatch.
            if (String.Compare(password, confirmPassword) == 0)
            {
                IsPasswordMatch = true;
                CloseAddProjectDialogBox();
            }
            else
            {
                // The dialog stays open on a mismatch so the user can correct the entries.
                MessageBox.Show(Resources.PasswordMismatchMsg, Resources.PasswordMismatchHeading, MessageBoxButton.OK, MessageBoxImage.Hand); 
            }
        }

        /// <summary>
        /// Cancel button pressed.
        /// </summary>
        private void CancelButtonPressed()
        {
            // Only the password is cleared; ConfirmPassword keeps its text, and IsPasswordMatch is
            // left as it was.
            password = string.Empty;
           CloseAddProjectDialogBox();
        }

        /// <summary>
        /// Closes the add project dialog box.
        /// </summary>
        private void CloseAddProjectDialogBox()
        {
            // Closing depends on the owner assigning CloseDialogBox; when it is null, submit and
            // cancel leave the dialog open.
            if (CloseDialogBox != null)
                CloseDialogBox.Execute(null);
        }

        #endregion
   }
}
