/*
 * Represents one email address with a kind (work, home or other) and its own GUID.
 */
using System;

namespace GaldaLor.Synergy.MyPortfolio.Model {
    [Serializable]
    public class Email {
        public enum EmailType {
            Work,
            Home,
            Other
        }
        
        public Email() {
            GUID = System.Guid.NewGuid().ToString();
            // The address starts empty rather than null, which Equals and GetHashCode rely on when
            // they call into it.
            EmailAdress = string.Empty;
        }

        public string GUID {
            get;
            set;
        }

        public string EmailAdress {
            get;
            set;
        }

        public EmailType Type {
            get;
            set;
        }
        public override bool Equals(object obj) {
            Email rhs = obj as Email;
            if (rhs == null) {
                return false;
            }
            bool equals = this.GUID.Equals(rhs.GUID)
                && this.EmailAdress.Equals(rhs.EmailAdress)
                && this.Type == rhs.Type;
            return equals;
        }

        /// <summary>
        /// Hashes the address and type joined by a newline but leaves out the GUID; since Equals
        /// also requires those two to match, equal emails always hash alike.
        /// </summary>
        public override int GetHashCode() {
            return string.Format("{0}\n{1}", this.EmailAdress, this.Type).GetHashCode();
        }
        /// <summary>
        /// Return a deep copy of the object.
        /// </summary>
        public Email Clone() {
            return new Email() { GUID = this.GUID, EmailAdress = this.EmailAdress, Type = this.Type };
        }
    }
}
