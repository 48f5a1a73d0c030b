/*
 * Represents a typed phone number with a generated identifier; equality and hashing compare
 * identifier, number and type, treating a null number as empty.
 */
using System;

namespace GaldaLor.Synergy.MyPortfolio.Model
{
    [Serializable]
    public class Phone
    {
        public Phone()
        {
            // Each new instance gets a fresh GUID, so two separately built phones with the same
            // number are not equal.
            GUID = Guid.NewGuid().ToString();
        }

        public string GUID { get; set; }
        public string Number { get; set; }
        public PhoneType Type { get; set; }

        public override bool Equals(object obj)
        {
            Phone candidate = obj as Phone;
            if (candidate == null)
                return false;

            string number = this.Number ?? string.Empty;
            return this.GUID.Equals(candidate.GUID) && number.Equals(candidate.Number ?? string.Empty) && this.Type == candidate.Type;
        }

        public override int GetHashCode()
        {
            // Hashes the same three fields Equals compares, with nulls mapped to empty, so equal
            // phones hash alike.
            return (this.Number ?? string.Empty).GetHashCode() ^ (this.GUID ?? string.Empty).GetHashCode() ^ this.Type.GetHashCode();
        }

        public Phone Clone()
        {
            Phone phone = new Phone();
            // Keeping the GUID makes the copy equal the original; a null number becomes empty,
            // which Equals already treats the same.
            phone.GUID = this.GUID;
            phone.Number = this.Number ?? string.Empty;
            phone.Type = this.Type;
            return phone;
        }

        public enum PhoneType
        {
            Work,
            Home,
            Mobile,
            Fax,
            Other
        }
    }
}
