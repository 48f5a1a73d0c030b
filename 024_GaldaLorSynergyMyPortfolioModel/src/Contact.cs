/*
 * Models a person with name, title, stakeholder details and lists of emails, phones and addresses,
 * and gives each contact a new GUID string at construction. Equality compares the GUID and the
 * scalar fields, treating null and empty text as the same, while the hash uses only the GUID, so
 * equal contacts always share a hash code.
 */
using System;
using System.Collections.ObjectModel;

namespace GaldaLor.Synergy.MyPortfolio.Model {
    [Serializable]
    public class Contact {
        public Contact() {
            this.GUID = Guid.NewGuid().ToString();
            this.Emails = new ObservableCollection<Email>();
            this.Phones = new ObservableCollection<Phone>();
            this.Addresses = new ObservableCollection<Address>();
        }

        public string GUID {
            get;
            set;
        }

        public string FirstName {
            get;
            set;
        }

        public string LastName {
            get;
            set;
        }

        public string Title {
            get;
            set;
        }

        public ObservableCollection<Email> Emails {
            get;
            set;
        }

        public ObservableCollection<Phone> Phones {
            get;
            set;
        }

        public ObservableCollection<Address> Addresses {
            get;
            set;
        }
        
        public bool IsStakeHolder {
            get;
            set;
        }

        public string StakeHolderDisposition {
            get;
            set;
        }

        /// <summary>
        /// Joins with a single space even when a part is null, so a contact with only a first name
        /// yields that name plus a trailing space.
        /// </summary>
        public string Name {
            get {
                return this.FirstName + " " + this.LastName;
            }
        }
        public override bool Equals(object obj) {

            Contact rhs = obj as Contact;
            if (rhs == null) {
                return false;
            }
            // Nulls on this side are mapped to empty here and on the other side with ??, so a null
            // FirstName equals an empty one; the email, phone and address collections are not
            // compared.
            string localFirstName = this.FirstName != null ? this.FirstName : string.Empty;
            string localLastName = this.LastName != null ? this.LastName : string.Empty;
            string localTitle = this.Title != null ? this.Title : string.Empty;
            string localStakeHolderDisposition = this.StakeHolderDisposition != null ? this.StakeHolderDisposition : string.Empty;

            bool equals = this.GUID.Equals(rhs.GUID)
                && localFirstName.Equals(rhs.FirstName ?? string.Empty)
                && localLastName.Equals(rhs.LastName ?? string.Empty)
                && localTitle.Equals(rhs.Title ?? string.Empty)
                && localStakeHolderDisposition.Equals(rhs.StakeHolderDisposition ?? string.Empty)
                && IsStakeHolder.Equals(rhs.IsStakeHolder);
            
            return equals;
        }

        public override int GetHashCode() {
            int hash = 13;

            hash = (hash * 7) + this.GUID.GetHashCode();
            return hash;
        }
    }
}
