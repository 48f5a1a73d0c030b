/*
 * Copies every editable field of one contact onto another in place, leaving the target's GUID
 * untouched so it keeps its identity.
 */
namespace GaldaLor.Synergy.MyPortfolio.Model {
    public static class ContactExtensionMethod {
        public static void Update(this Contact oldContact, Contact newContact) {
            oldContact.FirstName = newContact.FirstName;
            oldContact.LastName = newContact.LastName;
            oldContact.Title = newContact.Title;
            oldContact.StakeHolderDisposition = newContact.StakeHolderDisposition;
            oldContact.IsStakeHolder = newContact.IsStakeHolder;
            // Collections are assigned by reference, so both contacts then share the same list
            // instances.
            oldContact.Emails = newContact.Emails;
            oldContact.Phones = newContact.Phones;
            oldContact.Addresses = newContact.Addresses;
        }
    }
}
