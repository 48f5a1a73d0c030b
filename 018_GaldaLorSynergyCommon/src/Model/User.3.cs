using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Common.Properties;
using System.Net;

namespace GaldaLor.Synergy.Common.Model
{
    /// <summary>
    /// This class contains information about a user.
    /// </summary>
    public class User
    {
        #region Member Variable Declarations

        private Cookie sessionCookie;

        private Dictionary<string, DateTime> entitlements = new Dictionary<string, DateTime>();

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes default instance of <see cref="User"/> class.
        /// </summary>
        public User()
        {
            // This replaces the dictionary already made by the field initializer. Entitlements are
            // keyed by name and map to a DateTime.
            this.Entitlements = new Dictionary<string, DateTime>();
        }

        #endregion

        #region Enum declarations

        /// <summary>
        /// Enum of all the types of users.
        /// </summary>
        public enum UserType
        {
            /// <summary>
            /// Default unknown
            /// </summary>
            Unknown = 0,

            /// <summary>
            /// Active Directory or LDAP
            /// </summary>
            Employee = 1,

            /// <summary>
            /// Active Directory or LDAP
            /// </summary>
            Contractor = 2,

            /// <summary>
            /// Siebel
            /// </summary>
            Partner = 4,

            /// <summary>
            /// Siebel
            /// </summary>
            Oem = 8,

            /// <summary>
            /// Siebel
            /// </summary>
            Customer = 16
        }

        #endregion

        #region Public properties
        
        /// <summary>
        /// Gets or sets the type of the user.
        /// </summary>
        /// <value>The type of the user.</value>
        public UserType Type
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the dictionary entitlements(key: entitlement name. value: DateTime).
        /// </summary>
        /// <value>
        /// The entitlements as the list object
        /// </value>
        public Dictionary<string, DateTime> Entitlements
        {
            get { return this.entitlements; }
            set { this.entitlements = value; }
        }

        /// <summary>
        /// Gets or sets the Country of the company the user works for. This field is either set
        /// from SA Entitlement, CRM or LDAP call depending upon what is set first
        /// as SA Entitlement is currently not in use we will base this off of LDAP, or,
        /// when users can enter external provide this from CRM.
        /// </summary>
        public string CompanyCountry
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets name of the company the user works for. This field is either set
        /// from SA Entitlement, CRM or LDAP call depending upon what is set first.
        /// </summary>
        public string CompanyName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Company Entitlement. For External users default value is null. 
        /// For Internal user it is derived from the Partner and Sales Entitlement.
        /// </summary>
        public string CompanyEntitlement
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Contact Entitlement. Currently used only for 
        /// external users. This field is set from CRM call.
        /// </summary>
        public string ContactEntitlement
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the CRM Company Id for the user.
        /// </summary>
        public string CrmCompanyId
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets A list of CRM Customer Accounts this this user has access to.
        /// </summary>
        public string CrmCustList
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the CRM login.
        /// </summary>
        public string CrmLogin
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the CRM login alias.
        /// </summary>
        public string CrmLoginAlias
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the CRM password.
        /// </summary>
        public string CrmPassword
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        public string FirstName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the full name.
        /// </summary>
        public string FullName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        public string Lastname
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the login.
        /// </summary>
        public string Login
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the mail.
        /// </summary>
        public string Mail
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the ownership level of the record for the company is 'private'.
        /// </summary>
        public bool SecureCompany
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the ownership level of the record for the person is 'private'.
        /// </summary>
        public bool SecurePerson
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string Title
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        public string UserId
        {
            get;
            set;
        }
        #endregion

        public Cookie SessionCookie
        {
            get { return this.sessionCookie; }
            set { this.sessionCookie = value; }
        }

        public void SetSessionCookieFromString(string cookie)
        {
            if (!string.IsNullOrEmpty(cookie))
            {
                // The input must be exactly "name=value", optionally with a trailing ';'. Any
                // other '=' in it, or extra attributes, means no cookie is set and the old one is
                // kept.
                string[] cookieParts = cookie.Split(new char[] { '=' });

                if (cookieParts.Length == 2)
                {
                    // For example, "SID=abc123;" becomes name "SID" and value "abc123". The name
                    // is not trimmed.
                    var cleanVal = cookieParts[1].Trim().Replace(";", string.Empty);
                    // The path is always "/" and the domain fixed, so the cookie goes to every
                    // host under that domain.
                    SessionCookie = new Cookie(cookieParts[0], cleanVal, "/", ".corp.example");
                }
            }
        }

        public void ClearSessionCookie()
        {
            this.sessionCookie = null;
        }

        /// <summary>
        /// The string representation of the session cookie
        /// </summary>
        public string SessionCookieString
        {
            get
            {
                string theRetVal = string.Empty;

                // Without a session cookie this is empty, and so is the header form below.
                if (this.sessionCookie != null)
                {
                    theRetVal = string.Format("{0}={1}", this.sessionCookie.Name, this.sessionCookie.Value);
                }

                return theRetVal;
            }
        }

        public string SetSessionCookieString
        {
            get
            {
                // The result has the form of a Set-Cookie header value, for example "SID=abc123;
                // path=/; domain=.corp.example". It can be passed to
                // ParseCookieFromSetCookieHeader or a WinINet cookie call.
                string theRetVal = this.SessionCookieString;

                if (this.sessionCookie != null)
                {
                    if (this.sessionCookie.Path != null)
                    {
                        theRetVal += string.Format("; path={0}", this.sessionCookie.Path);
                    }

                    if (this.sessionCookie.Domain != null)
                    {
                        theRetVal += string.Format("; domain={0}", this.sessionCookie.Domain);
                    }
                }

                return theRetVal;
            }
        }
    }
}
