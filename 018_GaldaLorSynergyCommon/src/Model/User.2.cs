using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GaldaLor.Synergy.Common.Model
{
    using BootStrap.Aspects;
    using Newtonsoft.Json;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Json;

    /// <summary>
    /// User model.
    /// </summary>
    /// <remarks>
    /// NOTE REGARDING CHANGES OF THIS CLASS:
    /// Adding new members is okay, as long as a new member is NOT REQUIRED.
    /// Don't remove or rename members, this will break the serialize-deserialize cycle.
    /// Don't change the types of the members. This will break the serialize-deserialize cycle.
    /// </remarks>
    [ThingsClass("User", "byID", "bySearch", Versioning = ChangeEventType.Complex)]
    public class User
    {
        /// <summary>
        /// These members are serialized. Renaming them or changing their types breaks the reading
        /// of data saved earlier.
        /// </summary>
        public string Username { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Fullname { get; set; }
        public string Mail { get; set; }
        public string SalesForceContactURI { get; set; }
        public string SalesForceCustomerURI { get; set; }
        public long TimeToExpireWithoutRenewal { get; set; }

        /// <summary>
        /// This method is obsolete and should be transitioned to null usage of this property
        /// </summary>
        public bool IsServiceAccount
        {
            get;
            set;
        }

        /// <summary>
        /// This is kept out of JSON and data-contract serialization, and its setter is private.
        /// Outside this class only Clone can set it, by copying.
        /// </summary>
        [JsonIgnore]
        [IgnoreDataMember]
        public bool IsStaging
        {
            get;
            private set;
        }

        /// <summary>
        /// This overloads object.GetType. It returns null for an unknown property name, and the
        /// lookup ignores letter case.
        /// </summary>
        public Type GetType(string propertyName)
        {
            var prop = TypeDescriptor.GetProperties(this.GetType()).Find(propertyName, true);
            if (prop != null)
            {
                // Properties of type IEnumerable<string> are reported as string, which is the
                // element type.
                if (prop.PropertyType == typeof(IEnumerable<string>))
                {
                    return typeof(string);
                }
                else
                {
                    return prop.PropertyType;
                }
            }

            return null;
        }

        /// <summary>Makes a deep copy of the this input object.
        /// </summary>
        public User Clone()
        {
            // All the members are strings or values, so copying the references gives a fully
            // independent copy.
            User myClone = new User()
            {
                Username = this.Username,
                Firstname = this.Firstname,
                Lastname = this.Lastname,
                Fullname = this.Fullname,
                Mail = this.Mail,
                SalesForceContactURI = this.SalesForceContactURI,
                SalesForceCustomerURI = this.SalesForceCustomerURI,
                TimeToExpireWithoutRenewal = this.TimeToExpireWithoutRenewal,
                IsServiceAccount = this.IsServiceAccount,
                IsStaging = this.IsStaging,
            };

            return myClone;
        }
    }
}
