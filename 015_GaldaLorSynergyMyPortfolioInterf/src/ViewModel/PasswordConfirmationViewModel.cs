/*
 * Backs a dialog that asks the user to confirm a password. Setting Password raises change
 * notifications for Error and IsValid, and the indexer returns the validation message from the
 * Required attribute. Submit sets IsPasswordEntered and Cancel clears the password. Both then run
 * the CloseDialogBox command that the host assigns, so the caller reads Password and
 * IsPasswordEntered once the dialog has closed.
 */
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Collections.Generic;
using GaldaLor.Synergy.Core.Interfaces;
using PostSharp;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    public class PasswordConfirmationViewModel : BaseViewModel
    {
        /// <summary>
        /// The backing field starts empty, so a new instance fails the Required check until text is
        /// entered.
        /// </summary>
        private string password;

        #region Constructors

        public PasswordConfirmationViewModel()
        {
            AssignEmptyValueToProperties();
        }
        #endregion

        #region Properties

        /// <summary>
        /// The setter is public so the host can supply how the dialog closes. If it stays null,
        /// submit and cancel only change state.
        /// </summary>
        public ComposableCommand CloseDialogBox { get; set; }
        public ComposableCommand SubmitButtonCommand { get; private set; }
        public ComposableCommand CancelButtonCommand { get; private set; }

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
                // Raising these notifications on every assignment makes bound error displays
                // refresh after each change.
                CanAdd();
            }
        }

        public bool IsPasswordEntered { get; private set; }

        public override string this[string propertyName]
        {
            get
            {
                ValidationContext context = new ValidationContext(this, null, null)
                {
                    MemberName = propertyName
                };
                List<ValidationResult> results = new List<ValidationResult>();

                // The current Password value is validated against the attributes of the member
                // named by propertyName. When validation passes, the binding receives null, which
                // means no error.
                if (Validator.TryValidateProperty(Password, context, results))
                {
                    return null;
                }

                return string.Join(Environment.NewLine, results.Select(x => x.ErrorMessage));
            }
        }

        #endregion

        #region Methods

        private void AssignEmptyValueToProperties()
        {
            password = string.Empty;

            AttachCommands();
        }

        private void CanAdd()
        {
            // Post.Cast reaches OnPropertyChanged through the interface that the PostSharp aspect
            // adds to this class.
            Post.Cast<PasswordConfirmationViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged("Error");
            Post.Cast<PasswordConfirmationViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged("IsValid");
        }

        private void AttachCommands()
        {
            SubmitButtonCommand = new ComposableCommand(SubmitButtonPressed);
            CancelButtonCommand = new ComposableCommand(CancelButtonPressed);
        }

        private void SubmitButtonPressed()
        {
            IsPasswordEntered = true;
            CloseAddProjectDialogBox();
        }

        private void CancelButtonPressed()
        {
            // This assigns the field directly, so no Error or IsValid notification is raised.
            // IsPasswordEntered keeps its current value.
            password = string.Empty;
            CloseAddProjectDialogBox();
        }

        private void CloseAddProjectDialogBox()
        {
            if (CloseDialogBox != null)
            {
                CloseDialogBox.Execute(null);
            }
        }

        #endregion
    }
}
