using System;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls.RibbonView;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.MyPortfolio.Model.Saver;
using System.ComponentModel.DataAnnotations;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    [AutoNotifyPropertyChanged]
    public class AddCustomerViewModel : BaseViewModel
    {
        private string[] stakeHolderTypes = { "Unknown", "Advocate", "Neutral", "Against" };
        private string firstname;
        private string lastname;
        private string title;
        private bool isStakeholderChecked;
        private string stakeholderDisposition;
        private ProjectsListViewModel.Mode mode;
        public AddCustomerViewModel(ObservableCollection<Contact> contacts, Contact contact, IPersistProjects projectsRepository)
        {
            
            Contacts = contacts;
            Contact = contact;
            ProjectsRepository = projectsRepository;
            CheckModeAssignValuesAndShowControls();
        }
        /// <summary>
        /// method checks for the screen mode and assigns the values to the entity and will invoke method to show/hide controls in the screen
        /// </summary>
        
        private void CheckModeAssignValuesAndShowControls()
        {
            // A null contact means the dialog adds a new contact, and any existing contact means
            // update. This has to run before AssignValuesFromContact, which branches on the same
            // null check.
            this.mode = Contact == null ? ProjectsListViewModel.Mode.Add : ProjectsListViewModel.Mode.Edit;
            ShowHideControls();
            AssignValuesFromContact();
            AttachCommands();
        }

        /// <summary>
        /// assign values from contact to the entity
        /// </summary>
        private void AssignValuesFromContact()
        {
            this.firstname = this.Contact == null ? string.Empty : this.Contact.FirstName;
            this.lastname = this.Contact == null ? string.Empty : this.Contact.LastName;
            this.title = this.Contact == null ? string.Empty : this.Contact.Title;
            // The property setter is used here while the other fields set backing fields directly.
            // Property setters for the names would trigger validation notifications during
            // construction.
            this.StakeholderChecked = this.Contact == null ? false : this.Contact.IsStakeHolder;
            this.stakeholderDisposition = this.Contact == null ? string.Empty : this.Contact.StakeHolderDisposition;

            StakeHolders = new ObservableCollection<string>(stakeHolderTypes.ToList());
            
            // A new contact starts with one empty email row and one empty phone row so the form
            // shows an input for each.
            if (Contact == null)
            {
                CustomerEmailViewModels = new ObservableCollection<CustomerEmailViewModel>();
                CustomerEmailViewModels.Add(new CustomerEmailViewModel(this, new Email()));
                CustomerPhoneViewModels = new ObservableCollection<CustomerPhoneViewModel>();
                CustomerPhoneViewModels.Add(new CustomerPhoneViewModel(this, new Phone()));
            }
            else
            {
                // Emails and phones are cloned so edits in the dialog don't touch the original
                // contact until OK is pressed. Cancel then needs no undo.
                var emailViewModels = Contact.Emails.Select(email => new CustomerEmailViewModel(this, email.Clone()));
                CustomerEmailViewModels = new ObservableCollection<CustomerEmailViewModel>(emailViewModels);
                var phoneViewModels = Contact.Phones.Select(phone => new CustomerPhoneViewModel(this, phone.Clone()));
                CustomerPhoneViewModels = new ObservableCollection<CustomerPhoneViewModel>(phoneViewModels);
            }


            // Only the first address of type Customer is edited. Other address types on the
            // contact are not carried into the saved contact.
            Address customerAddress = this.Contact == null ? new Address() { Type = Address.AddressType.Customer } : Contact.Addresses.Where(address => address.Type == Address.AddressType.Customer).FirstOrDefault() ?? new Address() { Type = Address.AddressType.Customer };
            // In update mode the address is cloned for the same reason. If the contact has no
            // customer-type address, an empty one is edited instead.
            CustomerAddressViewModel = this.Contact == null ? new AddressViewModel(customerAddress) : new AddressViewModel(customerAddress.Clone());
            CustomerAddressViewModel.AddressCheckBoxVisibility = Visibility.Collapsed;
            CustomerAddressViewModel.IsEditable = true;

        }

        private void ShowHideControls()
        {
            this.SaveEditButtonText = "OK";
            this.IsEnabled = true;
            this.AddContactButtonVisiblity = Visibility.Visible;
        }

        private void CanAddCustomer()
        {
            // Raising Error and IsValid after each name or title edit lets bindings re-query
            // validation and enable or disable the OK button.
            this.OnPropertyChanged("Error");
            this.OnPropertyChanged("IsValid");
        }

        private void AttachCommands()
        {
            this.SaveEditButtonCommand = new ComposableCommand(SaveEditButtonPressed);
            this.CancelButtonCommand = new ComposableCommand(CancelButtonPressed);
            this.AddEmailCommand = new ComposableCommand(AddEmailButtonPressed);
            this.AddPhoneCommand = new ComposableCommand(AddPhoneButtonPressed);
        }

        public IPersistProjects ProjectsRepository
        {
            get;
            private set;
        }
        public Contact Contact
        {
            get;
            private set;
        }
        /// <summary>
        /// Customer Address View Model like Address, City, County, etc for Customer 
        /// </summary>
        public AddressViewModel CustomerAddressViewModel
        {
            get;
            set;
        }
        /// <summary>
        /// Get the list of contacts for a project
        /// </summary>
        public ObservableCollection<Contact> Contacts
        {
            get;
            private set;
        }
        /// <summary>
        /// Get the list of stakeholders for a project
        /// </summary>
        public ObservableCollection<string> StakeHolders
        {
            get;
            private set;
        }
        /// <summary>
        /// Holds emails for a contact
        /// </summary>
        public ObservableCollection<CustomerEmailViewModel> CustomerEmailViewModels
        {
            get;
            set;
        }
        /// <summary>
        /// Holds phone for a contact
        /// </summary>
        public ObservableCollection<CustomerPhoneViewModel> CustomerPhoneViewModels
        {
            get;
            set;
        }
        /// <summary>
        /// Holds validation error messages
        /// </summary>
        public override string Error
        {
            get
            {
                // The ValidationContext built here is not used for the result.
                var validationContext = new ValidationContext(this, null, null);

                // The object-level Error only checks that FirstName starts with a letter. A null
                // or empty FirstName fails the regex and gives "Error". LastName and Title rules
                // are enforced only through the indexer.
                if (FirstName != null && Regex.IsMatch(FirstName, "^[a-z].*", RegexOptions.IgnoreCase))
                {
                    return null;
                }
                return "Error";
            }
        }
        /// <summary>
        /// Index which holds error messages for each input field
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public override string this[string propertyName]
        {
            get
            {
                string result = string.Empty;
                switch (propertyName)
                {
                    case "FirstName":
                        {
                            if (String.IsNullOrEmpty(FirstName))
                            {
                                result = "First Name is required";
                            }
                            else if (Regex.IsMatch(FirstName, "^[a-z].*", RegexOptions.IgnoreCase) == false)
                            {
                                result = "First Name should start with alphabet";
                            }
                        }
                        break;
                    case "LastName":
                        {
                            // LastName and Title are optional. An empty value is valid, and a
                            // non-empty one must start with a letter, for example "Smith" passes
                            // and "1Smith" fails.
                            if (String.IsNullOrEmpty(LastName) == false && Regex.IsMatch(LastName, "^[a-z].*", RegexOptions.IgnoreCase) == false)
                            {
                                result = "Last Name should start with alphabet";
                            }
                        }
                        break;
                    case "Title":
                        {
                            if (String.IsNullOrEmpty(Title) == false && Regex.IsMatch(Title, "^[a-z].*", RegexOptions.IgnoreCase) == false)
                            {
                                result = "Title should start with alphabet";
                            }
                        }
                        break;
                }
                return result;
            }
        }

        /// <summary>
        /// property holds firstname
        /// </summary>
        [Required(ErrorMessage = "First Name is required.")]
        public string FirstName
        {
            get
            {
                return this.firstname;
            }
            set
            {
                this.firstname = value;
                CanAddCustomer();
            }
        }
        /// <summary>
        /// property holds lastname
        /// </summary>
        public string LastName
        {
            get
            {
                return this.lastname;
            }
            set
            {
                this.lastname = value;
                CanAddCustomer();
            }
        }
        /// <summary>
        /// property holds title
        /// </summary>
        public string Title
        {
            get
            {
                return this.title;
            }
            set
            {
                this.title = value;
                CanAddCustomer();
            }
        }
        /// <summary>
        /// Getter/setter for the property to get/set stakeholder
        /// </summary>
        public string StakeHolder
        {
            get
            {
                // An empty or null disposition shows as "Unknown", the first stake holder type, so
                // a saved contact always gets a disposition.
                if (!string.IsNullOrEmpty(this.stakeholderDisposition))
                {
                    return this.stakeholderDisposition;
                }
                else
                    return stakeHolderTypes[0];
            }
            set
            {
                this.stakeholderDisposition = value;
            }
        }
        /// <summary>
        /// Getter/setter for the property to get/set isStakeholderChecked
        /// </summary>
        public bool StakeholderChecked
        {
            get
            {
                return this.isStakeholderChecked;
            }
            set
            {
                this.isStakeholderChecked = value;
            }
        }
        /// <summary>
        /// property holds whether screen is in Edit or Add mode
        /// </summary>
        public ProjectsListViewModel.Mode Mode
        {
            get
            {
                return this.mode;
            }
            set
            {
                this.mode = value;
            }
        }

        /// <summary>
        /// property holds the flag to allow ok button to trigger add customer action if all fields are valid
        /// </summary>
        public override bool IsValid
        {
            get
            {
                // IsValid also needs every email row to report no error. Phone rows and the
                // address are not part of this check.
                var emailVMError = CustomerEmailViewModels.Where(cevm => string.IsNullOrEmpty(cevm.Error) == false).Count();
                return string.IsNullOrEmpty(Error) && string.IsNullOrEmpty(this["LastName"]) && string.IsNullOrEmpty(this["Title"]) && emailVMError == 0;
            }
        }
        /// <summary>
        /// command to close add customer dialog box
        /// </summary>
        public ComposableCommand CloseDialogBox { get; set; }
        /// <summary>
        /// property to get/set the ok button command
        /// </summary>
        public ComposableCommand SaveEditButtonCommand
        {
            get;
            private set;
        }
        /// <summary>
        /// property to get/set the cancel button command
        /// </summary>
        public ComposableCommand CancelButtonCommand
        {
            get;
            private set;
        }
        /// <summary>
        /// property to get/set the AddEmailCommand
        /// </summary>
        public ComposableCommand AddEmailCommand
        {
            get;
            private set;
        }
        /// <summary>
        /// property to get/set the AddPhoneCommand
        /// </summary>
        public ComposableCommand AddPhoneCommand
        {
            get;
            private set;
        }
        /// <summary>
        /// property to get/set whether contact control will be enabled or disabled;
        /// </summary>
        public bool IsEnabled
        {
            get;
            set;
        }
        /// <summary>
        /// property to get/set the visibility of add contact button
        /// </summary>
        public Visibility AddContactButtonVisiblity
        {
            get;
            set;
        }
        /// <summary>
        /// property to get/set the Ok button text
        /// </summary>
        public string SaveEditButtonText
        {
            get;
            set;
        }
        /// <summary>
        /// Getter/setter for the property to hold AddProjectViewModel
        /// </summary>
        internal AddProjectViewModel AddProjectViewModel
        {
            get;
            set;
        }
        /// <summary>
        /// Accept the value from the view and update the contacts collection and close dialog box
        /// </summary>
        private void SaveEditButtonPressed()
        {
            Contact ok = new Contact()
            {
                FirstName = FirstName,
                LastName = LastName,
                Title = Title,
                IsStakeHolder = StakeholderChecked,
                StakeHolderDisposition = StakeHolder
            };

            var emailList = new ObservableCollection<Email>();
            // The email and phone objects held by the row view models go straight into the new
            // contact. In update mode these are the clones made when the dialog opened.
            CustomerEmailViewModels.ToList().ForEach(emailVM => emailList.Add(emailVM.Email));
            ok.Emails = emailList;

            var phoneList = new ObservableCollection<Phone>();
            CustomerPhoneViewModels.ToList().ForEach(phoneVM => phoneList.Add(phoneVM.Phone));
            ok.Phones = phoneList;

            ObservableCollection<Address> addresses = new ObservableCollection<Address>();
            addresses.Add(this.CustomerAddressViewModel.Address);
            ok.Addresses = addresses;

            // In add mode the new contact is appended and nothing is queued for revert.
            if (this.Mode == ProjectsListViewModel.Mode.Add)
            {
                Contacts.Add(ok);
            }
            else
            {
                // The new contact takes the original GUID so it stays the same contact for
                // persistence and for the Equals comparison below.
                ok.GUID = Contact.GUID;
                // Changes are checked against the original Contact, and the original is queued for
                // revert only when something differs. Equals is called on the original's first
                // address, so an edited contact with no addresses would throw here.
                if (!Contact.Equals(ok) || IsCustomerEmailsOrPhonesChanged(ok) || !Contact.Addresses.FirstOrDefault().Equals(ok.Addresses.FirstOrDefault()))
                {
                    // AddProjectViewModel must be set by the caller before OK in update mode, or
                    // this throws.
                    AddProjectViewModel.ListOfContactsToBeReverted.Add(this.Contact);
                    // The contact count is passed as the changed value even though the count
                    // itself is unchanged by an edit.
                    AddProjectViewModel.MarkProjectAsChanged("ContactCount", Contacts.Count.ToString());
                }
                // The edited copy replaces the original at the same index, so list order is kept.
                // The original is never mutated, so the copy queued for revert above still holds
                // the old values.
                int indexToBeRemove = this.Contacts.IndexOf(Contact);
                Contacts.RemoveAt(indexToBeRemove);
                Contacts.Insert(indexToBeRemove, ok);
            }
            CloseAddCustomerDialogBox();
        }

        /// <summary>
        /// property to assign the cancel button action. Closes the dialog box without saving
        /// </summary>
        private void CancelButtonPressed()
        {
            CloseAddCustomerDialogBox();
        }

        /// <summary>
        /// Each added row starts with a fresh Email bound back to this view model.
        /// </summary>
        private void AddEmailButtonPressed()
        {
            CustomerEmailViewModel cvm = new CustomerEmailViewModel(this, new Email());
            CustomerEmailViewModels.Add(cvm);

        }
        private void AddPhoneButtonPressed()
        {
            CustomerPhoneViewModel cvm = new CustomerPhoneViewModel(this, new Phone());
            CustomerPhoneViewModels.Add(cvm);
        }
        private void CloseAddCustomerDialogBox()
        {
            // CloseDialogBox is optional. Without it the dialog's commands run but nothing closes.
            if (CloseDialogBox != null)
            {
                CloseDialogBox.Execute(null);
            }
        }

        private bool IsCustomerEmailsOrPhonesChanged(Contact contact)
        {
            bool emailChanged = false;
            bool phoneChanged = false;

            // A count mismatch alone counts as a change. Otherwise each original item is matched
            // to its edited copy by GUID, which survives Clone.
            if (Contact.Emails.Count != contact.Emails.Count)
            {
                emailChanged = true;
            }
            else
            {
                Contact.Emails.ToList().ForEach(email =>
                {
                    Email viewModelEmail = contact.Emails.Where(vemail => vemail.GUID.Equals(email.GUID)).FirstOrDefault();
                    // An original item with no GUID match in the edited list counts as a change.
                    // Counts are equal here, so that can only happen if GUIDs differ.
                    if (viewModelEmail == null || !email.Equals(viewModelEmail))
                    {
                        emailChanged = true;
                    }

                });
            }
            if (Contact.Phones.Count != contact.Phones.Count)
            {
                phoneChanged = true;
            }
            else
            {
                Contact.Phones.ToList().ForEach(phone =>
                {
                    Phone viewModelPhone = contact.Phones.Where(vphone => vphone.GUID.Equals(phone.GUID)).FirstOrDefault();
                    if (viewModelPhone == null || !phone.Equals(viewModelPhone))
                    {
                        phoneChanged = true;
                    }

                });
            }
            return emailChanged || phoneChanged;
        }
    }
}
