/*
 * Wraps one Email model as an editable row of the add-customer form. It exposes the row's address
 * and type, checks the address against a regex, and deletes the row after the user confirms.
 * Setting the address writes it to the model and raises change notifications for this row's Error
 * and for the parent's IsValid, so the parent can re-check the whole form. The delete button's
 * visibility is set at construction from the parent's IsEnabled. Deleting removes this view model
 * from the parent's CustomerEmailViewModels collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.MyPortfolio.Model;
using PostSharp;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    [AutoNotifyPropertyChanged]

    public class CustomerEmailViewModel: BaseViewModel
    {
        //Model
        private Email email;
        /// <summary>
        /// These are the choices offered in EmailTypes, and the first one is the fallback in
        /// EMailType.
        /// </summary>
        private string[] emailTypes = { "Work", "Home", "Other" };
        private ComposableCommand deleteCommand;
        private Visibility deleteEmailButtonVisiblity;

        public CustomerEmailViewModel(AddCustomerViewModel addCustomerViewModel, Email email)
        {
            this.AddCustomerViewModel = addCustomerViewModel;
            this.email = email;
            this.EmailTypes = new ObservableCollection<string>(emailTypes.ToList());
            DeleteCommand = new ComposableCommand(DeleteButtonPressed);
            // This must run after AddCustomerViewModel is assigned, because it reads the parent's
            // IsEnabled.
            ShowHideControls();
        }

        private void ShowHideControls()
        {
            this.DeleteEmailButtonVisiblity = this.AddCustomerViewModel.IsEnabled ? Visibility.Visible : Visibility.Collapsed;
        }

        private void CanAddEmail()
        {
            // Post.Cast reaches the OnPropertyChanged method that the AutoNotifyPropertyChanged
            // aspect provides on both view models.
            Post.Cast<CustomerEmailViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged("Error");
            Post.Cast<AddCustomerViewModel, IHaveOnPropertyChangedMethod>(this.AddCustomerViewModel).OnPropertyChanged("IsValid");
        }

        #region Properties
        [DoNotNotify]
        public Email Email { get { return this.email; } }

        public  AddCustomerViewModel AddCustomerViewModel { get; private set; }

        public ObservableCollection<string> EmailTypes { get; private set; }

        public override string Error
        {
            get
            {
                var context = new System.ComponentModel.DataAnnotations.ValidationContext(this, null, null);

                // A null address is replaced through the setter, which also writes it to the model
                // and raises both notifications.
                if (EmailAdress == null)
                {
                    EmailAdress = string.Empty;
                }

                if (!string.IsNullOrWhiteSpace(EmailAdress))
                {
                    if (Regex.IsMatch(EmailAdress, @"^(([^<>()[\]\\.,;:\s@\""]+(\.[^<>()[\]\\.,;:\s@\""]+)*)|(\"".+\""))@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\])|(([a-zA-Z\-0-9]+\.)+[a-zA-Z]{2,}))$", RegexOptions.IgnoreCase))
                    {
                        return null;
                    }
                    return "Error";
                }

                else
                {
                    // A blank or whitespace-only address trims to empty, so an empty field counts
                    // as valid.
                    if (string.Empty.Equals(EmailAdress.Trim()))
                    {
                        return null;
                    }
                    return "Error";
                }

            }
        }

        /// <summary>
        /// Only EmailAdress is checked here. Any other property name gets an empty string, meaning
        /// no error.
        /// </summary>
        public override string this[string propertyName]
        {

            get
            {
                string result = string.Empty;
                switch (propertyName)
                {
                    case "EmailAdress":
                        if (!string.IsNullOrWhiteSpace(EmailAdress))
                        {
                            if (!Regex.IsMatch(EmailAdress, @"^(([^<>()[\]\\.,;:\s@\""]+(\.[^<>()[\]\\.,;:\s@\""]+)*)|(\"".+\""))@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\])|(([a-zA-Z\-0-9]+\.)+[a-zA-Z]{2,}))$", RegexOptions.IgnoreCase))

                            {
                                result = "Please enter valid Email";
                            }
                        }
                        break;
                }
                return result;
            }
        }
        public string EMailType
        {
            get
            {
                // This falls back to "Work" when the model type's string form is empty.
                return string.IsNullOrEmpty(email.Type.ToString()) ? emailTypes[0] : email.Type.ToString();
            }
            set
            {
                // The parse ignores case. Text that names no EmailType member makes Enum.Parse
                // throw.
                email.Type = (Email.EmailType)Enum.Parse(typeof(Email.EmailType), value, true);
            }
        }

        public string EmailAdress
        {
            get { return email.EmailAdress; }
            set
            {
                email.EmailAdress = value;
                CanAddEmail();
            }
        }
        public ComposableCommand DeleteCommand
        {
            get
            {
                return deleteCommand;
            }
            private set
            {
                deleteCommand = value;
            }
        }
        public Visibility DeleteEmailButtonVisiblity
        {
            get
            {
                return deleteEmailButtonVisiblity;
            }
            set
            {
                deleteEmailButtonVisiblity = value;
            }
        }
        #endregion Properties

        private void DeleteButtonPressed()
        {
           // Without an address the confirmation uses a fixed message; otherwise the address is
           // formatted into it.
           string confirmationMsg = string.IsNullOrEmpty(EmailAdress) ? Properties.Resources.DeleteEmailConfirmationMsgNoEmail : string.Format(Properties.Resources.DeleteEmailConfirmationMsg, EmailAdress);
            var confirmation = MessageBox.Show(Application.Current.MainWindow, confirmationMsg, Properties.Resources.DeleteEmailConfirmationMsgHeading, MessageBoxButton.YesNo);
            if (confirmation == MessageBoxResult.Yes)
            {
                // Only a Yes answer removes the row from the parent's collection.
                AddCustomerViewModel.CustomerEmailViewModels.Remove(this);
            }
        }
    }
}
