/*
 * Holds one signed-in user's profile fields, entitlements keyed by name with their expiry dates,
 * and the session cookie. The cookie can be set from a Cookie object or parsed from a short
 * three-part string. It can be read back as a bare "name=value" pair or as a Set-Cookie style
 * string with path and domain. Members are plain get/set without validation. A new object starts
 * with an empty entitlement map and no cookie.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace GaldaLor.Synergy.Common.Model
{
    /// <summary>
    /// This class contains any App-specific information about the user, 
    /// including permissions.
    /// </summary>
    public class User
    {
        /// <summary>
        /// Constructor for the User.
        /// </summary>
        public User()
        {
            // The field initializer has already created a dictionary, and this replaces it with
            // another. Both use the default comparer, so entitlement keys are case-sensitive
            // unless a caller assigns a dictionary built with a different comparer.
            Entitlements = new Dictionary<string, DateTime>();
        }

        /// <summary>
        /// Flags describing the kind of user that has authenticated with SYNERGY.
        /// </summary>
        [Flags]
        public enum UserType
        {
            /// <summary>
            /// The values are powers of two so they combine: Employee | Partner is 5. Unknown is 0,
            /// so HasFlag(UserType.Unknown) is true for every value; test for it with == instead.
            /// </summary>
            Unknown = 0,
            Employee = 1,
            Contractor = 1 << 1,
            Partner = 1 << 2,
            Oem = 1 << 3,
            Customer = 1 << 4            
        }

        /// <summary>
        /// Value depends on the CrmLogin and CrmCustList user attributes.
        /// An "internal" user is one where the crmCustList is NULL.
        /// A "partner-enabled" user is requires that the value of the user's crmCustList is "Partner-Enabled"
        /// An "oem" user is requires that the value of the user's crmCustList is "OEM"
        /// A "customer" user is required that the value of the user's crmCustList is NOT NULL, and is not "Partner-Enabled" or "OEM",
        /// This value is used in the SecurityController to determine authorization to access the app.
        /// </summary>
        public UserType Type { get; set; }


        /// <summary>
        /// A case insensitive dictionary of various application-specific/synergy entitlements... mapped to their respective
        /// expiration date.
        /// </summary>
        private Dictionary<string, DateTime> entitlements = new Dictionary<string, DateTime>();

        /// <summary>
        /// The setter keeps the caller's dictionary itself, including null, so later changes the
        /// caller makes to that dictionary show up here.
        /// </summary>
        public Dictionary<string, DateTime> Entitlements
        {
            get { return entitlements; }
            set { entitlements = value; }
        }

        /// <summary>
        /// Country of user's company
        /// </summary>
        public string CompanyCountry { get; set; }

        /// <summary>
        /// The user's company's name.
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// Entitlement of the user's company.
        /// </summary>
        public string CompanyEntitlement { get; set; }

        /// <summary>
        /// Entitlement of the user (i.e., "Employee")
        /// </summary>
        public string ContactEntitlement { get; set; }

        /// <summary>
        /// The CRM "Company ID" of the user's company.
        /// </summary>
        public string CrmCompanyId { get; set; }
     
        /// <summary>
        /// If not null, this attribute connotes a Partner-Enabled or OEM user...
        /// "Partner-Enabled" = "true"
        /// "OEM" ="true"
        /// "Customer" =any other non-null value indicates being a customer...
        /// </summary>
        public string CrmCustList { get; set; }

        /// <summary>
        /// Corresponds to property named "CrmLogin" in proxy settings config file
        /// </summary>
        public string CrmLogin { get; set; }

        /// <summary>
        /// Corresponds to property named "CrmLoginAlias" in proxy settings config file
        /// </summary>
        public string CrmLoginAlias { get; set; }

        /// <summary>
        /// Corresponds to property named "CrmPassword" in proxy settings config file
        /// </summary>
        public string CrmPassword { get; set; }
        
        /// <summary>
        /// Corresponds to property named "FirstName" in CRM. This is the first name.
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Corresponds to the property named "FullName" in CRM. This is the full name.
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// Corresponds to the property named "Lastname" in CRM. This is the last name.
        /// </summary>
        public string Lastname { get; set; }

        /// <summary>
        /// Corresponds to the property named "Login" in CRM. This is the user's login.
        /// </summary>
        public string Login { get; set; }

        /// <summary>
        /// Corresponds to the property named "Mail" in CRM. This is the user's mail.
        /// </summary>
        public string Mail { get; set; }

        /// <summary>
        /// Whether the user's company is secure.
        /// </summary>
        public bool SecureCompany { get; set; }

        /// <summary>
        /// Whether the user is in a secure company
        /// </summary>
        public bool SecurePerson { get; set; }

        /// <summary>
        /// The user's job title - "Director Capacity Engineering" or "Modeling Engineer" or something like that.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// THE backbone of our Single-Sign-On mechanism - this is the session DN that allows us to call
        /// Anode - this is what tells whether or not you have the ability to authenticate and
        /// obtain permissions etc. This is an important property since without it you could have a cookie...
        /// but no SSO capabilities...
        /// </summary>
        public string Sm_UserDn { get; set; }

        /// <summary>
        /// The user's entitlements offered by the anode "PDB" service.
        /// </summary>
        public string PdbEntitlements { get; set; }

        /// <summary>
        /// The attributes of the cookie used by SM to authenticate, such as "path" and "domain".
        /// </summary>
        private Cookie sessionCookie = null;

        public Cookie SessionCookie
        {
            get { return sessionCookie; }
            set { sessionCookie = value; }
        }

        /// <summary>
        /// Only a string that splits into exactly three ';' parts is used. For example, "S=abc;
        /// path=/x; domain=.y" gives name S and value abc. The path and domain in the string are
        /// ignored, and "/" and the fixed domain are used instead. Two or four parts, a first part
        /// without '=', or null or empty input leave the current SessionCookie unchanged. The name
        /// is not trimmed, and an empty name makes the Cookie constructor throw.
        /// </summary>
        public void SetSessionCookieFromString(string cookie)
        {
            if (!String.IsNullOrEmpty(cookie))
            {
                string [] tokens = cookie.Split(new char [] {';'});

                if (tokens.Length == 3)
                {
                    string [] nameValue = tokens[0].Split(new char [] {'='}, 2);

                    if (nameValue.Length == 2)
                    {
                        string val = nameValue[1].Trim().Replace(";", string.Empty);
                        this.SessionCookie = new Cookie(nameValue[0], val, "/", ".galdalor.com");
                    }
                }
            }
        }

        public void ClearSessionCookie()
        {
            // After this, SessionCookieString and SetSessionCookieString both return an empty
            // string.
            this.sessionCookie = null;
        }

        public string SessionCookieString
        {
            get
             {
                 // Gives "name=value" without attributes, such as "S=abc", or an empty string when
                 // no cookie is set.
                 string cookieValue = string.Empty;

                 if (sessionCookie != null)
                 {
                     cookieValue = String.Format("{0}={1}", sessionCookie.Name, sessionCookie.Value);
                 }

                 return cookieValue;
            }
        }

        /// <summary>
        /// The complete Set-Cookie header value for the "SMSESSION" cookie... to enable
        /// managed HTTP Web Connections to maintain valid HTTP/S credentials...
        /// </summary>
        public string SetSessionCookieString
        {
            get
            {
                // Starts from SessionCookieString and appends path and domain, each only when it
                // is not null. A cookie S=abc with path "/" and domain ".x" gives "S=abc; path=/;
                // domain=.x". With no cookie, the result is empty.
                string cookieValue = SessionCookieString;

                if (sessionCookie != null)
                {
                    if (sessionCookie.Path != null)
                    {
                        cookieValue += String.Format("; path={0}", sessionCookie.Path);
                    }

                    if (sessionCookie.Domain != null)
                    {
                        cookieValue += String.Format("; domain={0}", sessionCookie.Domain);
                    }
                }

                return cookieValue;
            }
        }
    }
}
