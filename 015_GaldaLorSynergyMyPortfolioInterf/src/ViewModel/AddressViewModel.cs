using System.ComponentModel;
using System.Windows;
using GaldaLor.Synergy.MyPortfolio.Model;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    /// <summary>
    /// Edits one address of a project's customer or of a contact. Each edit is written straight
    /// into the wrapped Address (a clone of the saved one until Apply) and reported to the project
    /// form, which then offers Apply and Revert.
    /// </summary>
    public class AddressViewModel : INotifyPropertyChanged
    {
        private readonly Address address;
        private bool isSameAsBilling;

        public AddressViewModel(Address address)
        {
            this.address = address;
        }

        public Address Address
        {
            get { return address; }
        }

        public AddProjectViewModel AddProjectViewModel { get; set; }

        /// <summary>
        /// Shown only on the shipping address, for copying the billing address.
        /// </summary>
        public Visibility AddressCheckBoxVisibility { get; set; }

        public bool IsEditable { get; set; }

        public bool IsSameAsBilling
        {
            get { return isSameAsBilling; }
            set
            {
                isSameAsBilling = value;
                if (value && AddProjectViewModel != null)
                {
                    AddProjectViewModel.CopyBillingAddressToShippingAddress();
                }
            }
        }

        public string StreetAddress1
        {
            get { return address.Street1; }
            set { address.Street1 = value; MarkChanged("Street1", value); }
        }

        public string StreetAddress2
        {
            get { return address.Street2; }
            set { address.Street2 = value; MarkChanged("Street2", value); }
        }

        public string City
        {
            get { return address.City; }
            set { address.City = value; MarkChanged("City", value); }
        }

        public string State
        {
            get { return address.State; }
            set { address.State = value; MarkChanged("State", value); }
        }

        public string Country
        {
            get { return address.Country; }
            set { address.Country = value; MarkChanged("Country", value); }
        }

        public string PostalCode
        {
            get { return address.PostalCode; }
            set { address.PostalCode = value; MarkChanged("PostalCode", value); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Tells the view (a copied billing address shows in the shipping fields) and the project
        /// form (which offers Apply and Revert).
        /// </summary>
        private void MarkChanged(string field, string value)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(string.Empty));
            }
            if (AddProjectViewModel != null)
            {
                AddProjectViewModel.MarkProjectAsChanged(address.Type + field, value);
            }
        }
    }
}
