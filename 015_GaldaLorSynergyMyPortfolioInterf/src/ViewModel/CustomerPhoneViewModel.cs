using System;
using System.Collections.ObjectModel;
using System.Windows;
using GaldaLor.Synergy.Core.Aspects;
using System.Windows.Input;
using GaldaLor.Synergy.Core.ViewModelSupport;
using System.Linq;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.MyPortfolio.Interface.Properties;


namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    using Resources = GaldaLor.Synergy.MyPortfolio.Interface.Properties.Resources;

    /// <summary>
    /// The user interface pieces for a customer phone number
    /// </summary>
    [AutoNotifyPropertyChanged]
    public class CustomerPhoneViewModel
    {
        // The full view model
        private AddCustomerViewModel addCustomerViewModel;

        // The reference to the Phone Mdoel
        private Phone phone;

        // The list of phone number types to allow user entry
        private string[] phoneTypes = new string[] { "Mobile", "Work", "Home", "Fax", "Other" };

        /// <summary>
        /// The delete phone Button Command property
        /// </summary>
        private ComposableCommand deleteCommand;

        // The visibility of the delete button
        private Visibility deletePhoneButtonVisiblity;

        /// <summary>
        /// Instantiate the Customer Phone UI pieces
        /// </summary>
        /// <param name="addCustomerViewModel">the full add customer view model</param>
        /// <param name="phone">the phone model to associate with the UI controls</param>
        public CustomerPhoneViewModel(AddCustomerViewModel addCustomerViewModel, Phone phone)
        {
            this.AddCustomerViewModel              = addCustomerViewModel;
            this.phone                             = phone;
            // The types are copied into a new collection, so changes made through PhoneTypes do
            // not touch the phoneTypes array that the PhoneType getter falls back on.
            PhoneTypes                             = new ObservableCollection<string>(phoneTypes.ToList());
            DeleteCommand                          = new ComposableCommand(DeleteButtonPressed);
            // Visibility is worked out once, here; a later change to IsEnabled on the add customer
            // view model does not show or hide the button unless this runs again.
            ShowHideControls();
        }

        /// <summary>
        /// Show or hide the delete button based on whether the add customer view model is enabled
        /// </summary>
        private void ShowHideControls()
        {
            DeletePhoneButtonVisiblity = AddCustomerViewModel.IsEnabled ? Visibility.Visible : Visibility.Collapsed;
        }
        

        /// <summary>
        /// The Phone data model for this user interface piece
        /// allows for direct access to the underlying phone data
        /// </summary>
        public Phone Phone { get { return phone; } }

        /// <summary>
        /// The Collection Observable type of string that holds the phone numbers types
        /// </summary>
        public ObservableCollection<string> PhoneTypes { get; private set; }

        /// <summary>
        /// The phone type 
        /// </summary>
        public string PhoneType 
        { 
            get 
            { 
                // An enum's ToString() is never empty, so the fallback to the first entry of
                // phoneTypes does not fire for a value read from the enum; the combo box shows the
                // enum name as it stands.
                return !string.IsNullOrEmpty(phone.Type.ToString()) ? phone.Type.ToString() : phoneTypes[0]; 
            }
            set 
            {
                // Parsing ignores case, so "mobile" and "Mobile" both map to the same PhoneType; a
                // null value or a name with no matching member throws instead of being stored.
                phone.Type = (Phone.PhoneType)Enum.Parse(typeof(Phone.PhoneType), value, true);
            } 
        }

        /// <summary>
        /// The phone number
        /// </summary>
        public string PhoneNumber 
        { 
            get 
            {
                return phone.Number; 
            }
            set
            {
                phone.Number = value;
            }
        }

        /// <summary>
        /// The ICommand type of the Delete command associated with the 
        /// delete phone button
        /// </summary>
        public ComposableCommand DeleteCommand 
        {
            get { return deleteCommand; }
            private set { deleteCommand = value; }
        }

        /// <summary>
        /// The Delete Button Visibility
        /// </summary>
        public Visibility DeletePhoneButtonVisiblity
        {
            get
            {
                return deletePhoneButtonVisiblity;
            }
            set
            {
                deletePhoneButtonVisiblity = value;
            }
        }

        /// <summary>
        /// The add customer view model
        /// </summary>
        public AddCustomerViewModel AddCustomerViewModel
        {
            get
            {
                return addCustomerViewModel;
            }
            private set
            {
                addCustomerViewModel = value;
            }
        }

        /// <summary>
        /// The Delete button has been pressed, handle the request
        /// </summary>
        private void DeleteButtonPressed()
        {
            // An empty number gets its own message, so the format string is filled in only when
            // there is a number to show.
            string confirmationMsg = string.IsNullOrEmpty(PhoneNumber) ? Resources.DeletePhoneConfirmationMsgNoPhone : 
                string.Format(Resources.DeletePhoneConfirmationMsg, PhoneNumber);

            // The main window is the owner, so the dialog stays modal over the application rather
            // than appearing as a free-floating window.
            MessageBoxResult result = MessageBox.Show(Application.Current.MainWindow, confirmationMsg, Resources.DeletePhoneConfirmationMsgHeading, MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                // Removing this item from the parent's collection is the only delete; the Phone
                // model is not touched here, and any answer other than Yes leaves the entry in
                // place.
                AddCustomerViewModel.CustomerPhoneViewModels.Remove(this);
            }           
        }
    }
}
