using System;

namespace GaldaLor.Synergy.MyPortfolio.Model
{
    /// <summary>
    /// A postal address of a customer or contact. Each new address gets a fresh GUID; a
    /// deserialized address's GUID replaces it through the setter.
    /// </summary>
    [Serializable]
    public class Address
    {
        public enum AddressType
        {
            Billing,
            Shipping,
            Customer
        }

        public Address()
        {
            GUID = Guid.NewGuid().ToString();
        }

        public string GUID { get; set; }
        public AddressType Type { get; set; }
        public string Street1 { get; set; }
        public string Street2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string PostalCode { get; set; }

        /// <summary>
        /// Null and empty fields compare equal, as in Phone, so an edited copy matches its
        /// original until a field really changes.
        /// </summary>
        public override bool Equals(object obj)
        {
            Address candidate = obj as Address;
            if (candidate == null)
                return false;

            return this.GUID.Equals(candidate.GUID) && this.Type == candidate.Type
                && Same(this.Street1, candidate.Street1) && Same(this.Street2, candidate.Street2)
                && Same(this.City, candidate.City) && Same(this.State, candidate.State)
                && Same(this.Country, candidate.Country) && Same(this.PostalCode, candidate.PostalCode);
        }

        private static bool Same(string lhs, string rhs)
        {
            return (lhs ?? string.Empty).Equals(rhs ?? string.Empty);
        }

        public override int GetHashCode()
        {
            return (this.GUID ?? string.Empty).GetHashCode() ^ this.Type.GetHashCode();
        }

        /// <summary>
        /// Keeps the GUID, so the copy stays equal to the original until it is edited.
        /// </summary>
        public Address Clone()
        {
            return (Address)this.MemberwiseClone();
        }
    }
}
