/*
 * Holds a customer's business details along with address and contact lists, which the constructor
 * starts empty so they are not null on a new instance.
 */
using System.Collections.ObjectModel;

namespace GaldaLor.Synergy.MyPortfolio.Model {
    [System.Serializable]
    public class Customer {
        public Customer() {
            this.Addresses = new ObservableCollection<Address>();
            this.Contacts = new ObservableCollection<Contact>();
        }

        public string BusinessURL { get; set; }
        public string BusinessIndustry { get; set; }
        public string StockTickerSymbol { get; set; }
        public ObservableCollection<Address> Addresses { get; set; }
        public ObservableCollection<Contact> Contacts { get; set; }
    }
}
