/*
 * Keeps the current user's authentication state in one lazily created shared instance: the
 * Credentials result, the User profile with an EntitlementHelper bound to it, and providers for
 * caching the user and detecting the network context. An interactive refresh runs an Authenticator
 * over a credential provider and a user-details provider; on success it replaces the credentials
 * and user and writes the user to the cache. Status strings combine the network context, detected
 * again on each read, with the organization parsed from the user's DN and whether the login is
 * live or backed only by an entitlement. It also probes the validation site over HTTP and builds a
 * reflection dump of the user that leaves out secret and bulky properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GaldaLor.Synergy.Common.Model;
using System.Reflection;
using GaldaLor.Synergy.Common.Providers;
using GaldaLor.Synergy.Common.Properties;

namespace GaldaLor.Synergy.Common
{
    /// <summary>
    /// Central static repository for all credentials/context info pertaining
    /// to the currently-logged-in user.  This includes the Anode credentials,
    /// details from CrmWebService, and the network context where the app is
    /// running and the app's level of authentication.
    /// </summary>
    public class SynergyUserCredentials
    {
        /// <summary>
        /// Created on the first Instance read. The constructor is public, so objects made with new
        /// are separate from this one and share no state with it.
        /// </summary>
        private static SynergyUserCredentials instance;

        private User userInfo;

        /// <summary>
        /// Gets the single static instance of this class.
        /// </summary>
        /// <value>The instance.</value>
        public static SynergyUserCredentials Instance
        {
            get
            {
                // The check and the creation sit inside one lock, so two threads reading Instance
                // at the same time still get the same object.
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new SynergyUserCredentials();
                    }

                    return instance;
                }
            }
        }

        // Work Item-2152 (capture bad login to pass to friend)
        private string badLoginName = string.Empty; // capture for friend sharing

        /// <summary>
        /// Holds the last value found by the AuthContext getter and changes only when that getter
        /// runs.
        /// </summary>
        private InteractiveLoginResult.LoginContext authContext;

        private IProvideUserCache userCache;
        private IProvideNetworkContextDetection contextDetector;
        /// <summary>
        /// Set to true after any refresh that ends with authenticated credentials. It is never set
        /// back to false here, so it stays true for the rest of the process.
        /// </summary>
        private bool instanceLoginWasLive; // True if we actually DID and SUCCESSFULLY login.

        /// <summary>
        /// Names of User properties left out of UserContentDump. They are matched by exact,
        /// case-sensitive name, so a renamed property would start appearing in the dump.
        /// </summary>
        private List<string> propertiesToExcludeFromUserDump;

        /// <summary>
        /// This is the private static Lock object for the SynergyUserCredentials.
        /// </summary>
        /// <remarks>
        /// The lock prevents race conditions.
        /// The static object ensures that all calls to this class, 
        /// regardless of instantiation, utilize the same Lock.
        /// </remarks>
        private static readonly object instanceLock = new object();
        

        /// <summary>
        /// Creates an instance of the SynergyUserCredentials.
        /// </summary>
        public SynergyUserCredentials()
        {
            // The user must exist before the EntitlementHelper is built, because the helper is
            // constructed around this same User object.
            this.userInfo = new User();
            this.Credentials = new ApplicationCredentials(false, "Not yet authenticated");
            this.Entitlements = new EntitlementHelper(this.userInfo);

            // Default 'Caching' behavior is to use a cache on-disk...
            this.userCache = GetDefaultUserCacheProvider();

            // Default 'Network Context' behavior is to use IP subnet-based detection...
            this.contextDetector = GetDefaultNetworkContextProvider();

            // During state dump, exclude the fields in this list...
            this.propertiesToExcludeFromUserDump = new List<string>();
            this.propertiesToExcludeFromUserDump.Add("SessionCookie");  // cookie with 3 elements of interest
            this.propertiesToExcludeFromUserDump.Add("SessionCookieString");  // single cookie key/value pair
            this.propertiesToExcludeFromUserDump.Add("SetSessionCookieString");  // cookie with path and other key-value pairs
            this.propertiesToExcludeFromUserDump.Add("Entitlements");  // Excessive logging - workaround via SynergyEntitlementHelper.TraceAllUserEntitlements.
            this.propertiesToExcludeFromUserDump.Add("CrmPassword");  // secret
        }

        /// <summary>
        /// Gets or sets the current Application Credentials, which describe the 
        /// authentication state of the currently-running instance.
        /// </summary>
        /// <value>The credentials.</value>
        public ApplicationCredentials Credentials { get; set; }


        /// <summary>
        /// Gets or sets the User Info, which describes the account for the authenticated user.
        /// </summary>
        /// <value>The user info.</value>
        public User UserInfo
        {
            get { return this.userInfo; }

            set 
            { 
                // The helper is rebuilt here because it is bound to one particular User; assigning
                // the field without rebuilding it would leave entitlement checks reading the
                // previous user. A null value is stored and handed to the helper as is.
                this.userInfo = value;
                this.Entitlements = new EntitlementHelper(this.UserInfo);
            }
        }

        /// <summary>
        /// Gets the User Cache provider to use to persist user details for later use / caching.
        /// </summary>
        /// <value>The user cache.</value>
        public IProvideUserCache UserCache
        {
            get
            {
                return this.userCache;
            }
        }


        /// <summary>
        /// Gets the Entitlements helper provided for convenient access to license-related questions.
        /// This is an interface into the UserInfo.Entitlements property.
        /// </summary>
        /// <value>The entitlements.</value>
        public EntitlementHelper Entitlements { get; private set; }


        /// <summary>
        /// Whether or not the most recent attempt to authenticate was a success...
        /// </summary>
        /// <value>The last auth condition.</value>
        public InteractiveLoginResult.LoginResponseType LastAuthCondition { get; set; }

        /// <summary>
        /// This property is supplied to fix TFS 462/BUG 9472.
        /// Supply easy access to this user name to be used to dump the login box...
        /// </summary>
        public string BadLoginName
        {
            get { return badLoginName; }
        }

        /// <summary>
        /// Gets or sets the authentication context... 
        /// </summary>
        /// <value>The authentication context.</value>
        public InteractiveLoginResult.LoginContext AuthContext
        {
            get
            {
                // Just get the context when asked for it, don't trace in the Getter...
                if (this.contextDetector != null)
                {
                    // Detection runs on every read, with false as its argument. A caller that
                    // reads AuthContext more than once, as NetworkContextString does, can trigger
                    // more than one detection; the field keeps the latest result.
                    this.authContext = this.contextDetector.DetectNetworkContext(false);
                }

                return this.authContext;
            }

        }

        /// <summary>
        /// Gets a descriptive String version of the AuthContext, which is internal/external...
        /// </summary>
        public string NetworkContextString
        {
            get
            {
                // Unknown is the fallback when the detected context is neither Internal nor
                // External.
                string networkContextString = Resource.CONTEXT_UNKNOWN;

                if (this.AuthContext == InteractiveLoginResult.LoginContext.Internal)
                {
                    networkContextString = Resource.STATUS_INTERNAL;
                }
                else if (this.AuthContext == InteractiveLoginResult.LoginContext.External)
                {
                    networkContextString = Resource.STATUS_EXTERNAL;
                }

                return networkContextString;
            }
        }

        /// <summary>
        /// Gets the organization component of the current user's DN,
        /// which can be 'internal', 'external', or unknown...
        /// </summary>
        public InteractiveLoginResult.OrganizationContext OrganizationalContext
        {
            get
            {
                InteractiveLoginResult.OrganizationContext organization = InteractiveLoginResult.OrganizationContext.Unknown;

                // Trace: a DN of uid=abc,ou=employees,ou=internal followed by the o= part matches,
                // because [^ ]+ also takes commas. Group 1 becomes "abc,ou=employees" and group 2
                // becomes "internal". The (?i) makes "INTERNAL" match as well, and ToLower lets
                // the switch see it; "uid=" and ",ou=" before it stay case-sensitive. The match
                // may start anywhere in the DN. A null user, an empty DN or no match returns
                // Unknown.
                if (this.userInfo != null && !string.IsNullOrEmpty(this.userInfo.Sm_UserDn))
                {
                    // The user DN will look like this:
                    // uid=<user>,ou=employees,ou=internal,o=galdalor.com  -or- ou=external,o=galdalor.com

                    System.Text.RegularExpressions.Regex orgRegex =
                        new System.Text.RegularExpressions.Regex(
                        @"uid=([^ ]+),ou=(?i)(internal|external),o=galdalor.com");

                    System.Text.RegularExpressions.MatchCollection mc = orgRegex.Matches(this.userInfo.Sm_UserDn);

                    if (mc.Count > 0 && mc[0].Groups.Count >= 3)
                    {
                        switch (mc[0].Groups[2].Value.ToLower())
                        {
                            case "internal":
                                return InteractiveLoginResult.OrganizationContext.Internal;
                            case "external":
                                return InteractiveLoginResult.OrganizationContext.External;
                            default:
                                break;
                        }
                    }
                }

                return organization;
            }
        }

        /// <summary>
        /// If the app is running on the network, this indicates whether or not the
        /// user has successfully authenticated against either LDAP or SiteMinder.
        /// </summary>
        /// <returns></returns>
        public string UserContextString
        {
            get
            {
                string cacheContext = string.Empty;
                string authenticatedContext = Resource.STATUS_UNAUTHENTICATED;

                // There are three outcomes. Live authenticated credentials come first. Otherwise a
                // still-valid "synergy_base" entitlement gives the cache status. Otherwise the
                // status is unauthenticated with an empty user-type part. A live login wins even
                // if that entitlement has expired.
                if (this.Credentials.Authenticated)
                {
                    authenticatedContext = Resource.STATUS_AUTHENTICATED_NOW;
                    cacheContext = string.Format(Resource.FMT_USER_TYPE, UserInfo.Type);
                }
                else if (this.Entitlements.IsEntitlemntValid("synergy_base"))
                {
                    authenticatedContext = Resource.STATUS_AUTHENTICATED_CACHE;
                    cacheContext = string.Format(Resource.FMT_USER_TYPE, UserInfo.Type);
                }

                // The production format gets three arguments. The test format gets a fourth, the
                // authentication server mode, so only the test resource string may use that fourth
                // placeholder.
                if (SynergySettings.Instance.IsProduction())
                {
                    return string.Format(Resource.FMT_CONTEXT, this.NetworkContextString, authenticatedContext, cacheContext);
                }
                else
                {
                    return string.Format(Resource.FMT_CONTEXT_TEST, this.NetworkContextString, authenticatedContext, cacheContext, SynergySettings.Instance.GetAuthenticationServerMode());
                }
            }
        }


        /// <summary>
        /// Dumps the User Info to a printable state...
        /// </summary>
        public string UserContentDump
        {
            get
            {
                if (this.userInfo != null)
                {
                    System.Text.StringBuilder sb = new StringBuilder();

                    // Each public property of User becomes a "Name: value" line through ToString,
                    // with null shown as "<null>", and excluded names are skipped. Lines follow
                    // the order in which reflection returns the properties.
                    foreach (KeyValuePair<string, string> kvp in GetObjectPropertiesAndValues(this.userInfo))
                    {
                        if (!this.propertiesToExcludeFromUserDump.Contains(kvp.Key))
                        {
                            sb.AppendLine(string.Format("{0}: {1}", kvp.Key, kvp.Value));
                        }
                    }

                    return sb.ToString();
                }

                return string.Empty;
            }
        }


        /// <summary>
        /// Refresh the credentials and user profile... this is typcially done in response to
        /// some user action...
        /// </summary>
        public void RefreshCredentialsAndUserDetailsWithInteractivePrompt()
        {
            RefreshCredentialsAndUserDetailsWithInteractivePrompt(GetDefaultCredentialProvider(), GetDefaultUserProvider());
        }

        /// <summary>
        /// Refresh the credentials and user profile... this is typcially done in response to
        /// some user action...
        /// </summary>
        public void RefreshCredentialsAndUserDetailsWithInteractivePrompt(
            IProvideApplicationCredentials credentialProvider, 
            IProvideUserDetails userProvider)
        {
            // A null provider falls back to the parameterless overload, which always supplies new
            // default providers, so this recursion goes only one level deep.
            if (credentialProvider == null || userProvider == null)
            {
                this.RefreshCredentialsAndUserDetailsWithInteractivePrompt();
                return;
            }
            
            Authenticator auth = new Authenticator(credentialProvider, userProvider);

            // On any result other than SUCCESS, Credentials and UserInfo keep their earlier values
            // and nothing is cached; only the response type is recorded below.
            InteractiveLoginResult loginResult = auth.AuthenticateAndFetchUserInformationInteractive();
 
            if (loginResult.ResponseType == InteractiveLoginResult.LoginResponseType.SUCCESS)
            {
                this.Credentials = loginResult.Credentials;
                this.UserInfo = loginResult.UserInfo;
                this.UserCache.SaveUserToCache(this.UserInfo);
            }
 
            this.LastAuthCondition = loginResult.ResponseType;
            
            // This checks the stored Credentials, not the new result, so an earlier successful
            // login still counts after a later failed attempt.
            if (this.Credentials != null && this.Credentials.Authenticated)
            {
                this.instanceLoginWasLive = true;
            }

            // This fixes TFS 462/BUG 9472 - captures the failed login name to Dump the Login box. (If
            // the login is successful then UserInfo.Login is available...)
            if (this.LastAuthCondition == InteractiveLoginResult.LoginResponseType.INVALID_CREDENTIALS)
            {
                // Only invalid-credential results overwrite the name. Other failures and successes
                // leave any earlier bad name in place.
                this.badLoginName = loginResult.UsernameUsedForAuthAttempt;
            }
        }

        public bool InstanceLoginWasLive
        {
            get { return instanceLoginWasLive; }
        }

        /// <summary>
        /// Is the app.galdalor.com validation site reachable?
        /// </summary>
        /// <returns></returns>
        public bool IsSynergyValidationUrlReachable()
        {
            // Only 200 OK counts as reachable; every other status, including redirects and the
            // ServiceUnavailable fallback, gives false.
            return DetermineSynergyValidationSiteStatus() == System.Net.HttpStatusCode.OK;
        }


        /// <summary>
        /// Check whether the app.galdalor.com site is available...
        /// </summary>
        /// <returns></returns>
        public System.Net.HttpStatusCode DetermineSynergyValidationSiteStatus()
        {
            // Reading Instance also installs the certificate callback for the whole process.
            InternetUtil webUtil = InternetUtil.Instance;

            // A plain HTTP GET to the root of the configured host, with redirects not followed, so
            // a 302 reply comes back as Found. Building the request sits outside the try, so a
            // malformed address throws to the caller.
            System.Net.HttpWebRequest webRequest = webUtil.CreateHttpRequest(string.Format("http://{0}/", Synergy.BootStrap.FrameworkUtil.Instance.SynergyWebIp), "GET");

            try
            {
                // HTTP error replies come back as their own status, such as NotFound. With no
                // reply at all, GetHttpWebResponse gives null, reading StatusCode then throws, and
                // the catch traces it and falls through to ServiceUnavailable.
                // Closed at once so that the probe does not hold one of the host's connections.
                using (System.Net.HttpWebResponse configDataResponse = (System.Net.HttpWebResponse)webUtil.GetHttpWebResponse(webRequest))

                return configDataResponse.StatusCode;

            }
            catch (Exception ex)
            {
                this.Trace(string.Format("Unable to obtain web response agianst validation url. Exception: {0} Stack Trace: {1}", ex.Message, ex.StackTrace));
            }

            return System.Net.HttpStatusCode.ServiceUnavailable;
        }


        private IProvideApplicationCredentials GetDefaultCredentialProvider()
        {
            // Each call builds a new provider object, so the credential role and the user-details
            // role get separate AnodeCredentialProvider instances.
            return new AnodeCredentialProvider();
        }

        private IProvideUserDetails GetDefaultUserProvider()
        {
            return new AnodeCredentialProvider();
        }

        private IProvideUserCache GetDefaultUserCacheProvider()
        {
            return new SynergyCacheProvider();
        }

        private IProvideNetworkContextDetection GetDefaultNetworkContextProvider()
        {
            return new SynergyNetworkContextProvider();
        }

        /// <summary>
        /// Use reflection to dump values for an object... helpful in the case of 
        /// dumping UserContentDump type values..
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private Dictionary<string, string> GetObjectPropertiesAndValues(object obj)
        {
            // Null gives an empty dictionary. Each public instance property is read twice, once
            // for the null test and once for ToString. User's property names are unique, so Add
            // meets no duplicate keys.
            if (obj == null)
            {
                return new Dictionary<string, string>();
            }

            System.Reflection.PropertyInfo[] properties = obj.GetType().GetProperties();

            Dictionary<string, string> dict = new Dictionary<string, string>();

            foreach (PropertyInfo prop in properties)
            {
                // Default to say "<null>" for a null property value...
                dict.Add(prop.Name,
                    prop.GetValue(obj, null) == null ? "<null>" : prop.GetValue(obj, null).ToString());
            }

            return dict;
        }

        /// <summary>
        /// Use Tracing best practices...
        /// </summary>
        /// <param name="data"></param>
        private void Trace(string data)
        {
            // Sends every message at the ALL level, with this class's full name as the source.
            Tracing.Instance.Trace(data, "GaldaLor.Synergy.Common.SynergyUserCredentials", Tracing.TraceLevel.ALL);
        }
    }
}
