namespace GaldaLor.Synergy.Common
{
    using System;
    using System.Net;
    using GaldaLor.Synergy.BootStrap;
    using GaldaLor.Synergy.Common.Model;
    using GaldaLor.Synergy.Common.Properties;
    using GaldaLor.Synergy.Common.Providers;
    using System.Reflection;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// Central authority for the synergy user credentials.
    /// Typical access is through 3 properties:
    /// - Credentials
    /// - User (UserInfo)
    /// - Entitlements.
    /// In addition to calling
    /// - RefreshCredentialsAndUserDetailsWithInteractivePrompt
    /// which will execute the needed actions to attempt to refresh these 3 items.
    /// </summary>
    public class SynergyUserCredentials
    {
        #region Member variables and singleton access

        /// <summary>
        /// This guards lazy creation of the singleton below. The constructor is public, so other
        /// instances can still be created apart from it.
        /// </summary>
        private static readonly object instanceLock = new object();
        private static SynergyUserCredentials instance;
        private User userInfo;
        private InteractiveLoginResult.LoginContext authContext;
        private IProvideUserCache userCache;
        private IProvideNetworkContextDetection contextDetector;
        private bool instanceLoginWasLive;        

        /// <summary>
        /// Singleton access for SynergyUserCredentials
        /// </summary>
        public static SynergyUserCredentials Instance
        {
            get
            {
                // Both the check and the return sit inside the lock, so concurrent first calls
                // share one instance.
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

        /// <summary>
        /// Initializes a new instance with an empty user and unauthenticated credentials.
        /// </summary>
        public SynergyUserCredentials()
        {
            // Starts as an empty user, so UserInfo and Entitlements are never null before the
            // first sign-in.
            this.userInfo = new User();
            // Authenticated is false until a successful interactive sign-in replaces these
            // credentials.
            this.Credentials = new ApplicationCredentials(false, "Not yet authenticated", string.Empty, 0);
            // The entitlement helper is tied to this specific User object. Replacing the user
            // anywhere other than the UserInfo setter leaves the helper pointing at the old one.
            this.Entitlements = new EntitlementHelper(this.userInfo);
            // The providers are fixed at construction, and there is no setter for them.
            this.userCache = this.GetDefaultUserCacheProvider();
            this.contextDetector = this.GetDefaultNetworkContextProvider();
        }
        #endregion Member variables and singleton access

        #region Public Properties

        /// <summary>
        /// Returns the ApplicationCredentials object encapsulating
        /// session cookies and authenticated state flags
        /// </summary>
        public ApplicationCredentials Credentials
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the UserInfo object encapsulating
        /// user identifier, entitlement, and contact information
        /// on successful authentication
        /// </summary>
        public User UserInfo
        {
            get { return this.userInfo; }
            set
            {
                this.userInfo = value;
                // Rebuilding the helper here keeps Entitlements in step with the new user,
                // including when the new user is null.
                this.Entitlements = new EntitlementHelper(this.UserInfo);
            }
        }

        /// <summary>
        /// <para>Returns a currently active (or perhaps empty) UserCache instance</para>
        /// <para>Note that the lack of setter for user cache is intentional.</para>
        /// </summary>
        public IProvideUserCache UserCache
        {
            get { return this.userCache; }
        }

        /// <summary>
        /// Returns a helper according to the value of UserInfo.
        /// </summary>
        public EntitlementHelper Entitlements
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns an enumeration indicating the state of last authentication attempt
        /// </summary>
        public InteractiveLoginResult.LoginResponseType LastAuthCondition
        {
            get;
            set;
        }

        /// <summary>
        /// Returns a value indicating the application was able to determine if the
        /// current context is internal or external
        /// </summary>
        public InteractiveLoginResult.LoginContext AuthContext
        {
            get
            {
                // Detection runs again on every read. Without a detector, the last detected value
                // is returned, or the enum default if none was ever detected.
                if (this.contextDetector != null)
                {
                    this.authContext = this.contextDetector.DetectNetworkContext(false);
                }

                return this.authContext;
            }            
        }        

        /// <summary>
        /// Returns a string via an internal call to resources
        /// </summary>
        public string NetworkContextString
        {
            get
            {
                string theRetVal = Resource.CONTEXT_UNKNOWN;

                // AuthContext is read twice. Each read runs detection, so the two checks can see
                // different results.
                if (this.AuthContext == InteractiveLoginResult.LoginContext.Internal)
                {
                    theRetVal = Resource.STATUS_INTERNAL;
                }
                else if (this.AuthContext == InteractiveLoginResult.LoginContext.External)
                {
                    theRetVal = Resource.STATUS_EXTERNAL;
                }

                return theRetVal;
            }
        }

        /// <summary>
        /// Returns a string indicating the authentication state
        /// plus some user details to facilitate logging and support
        /// </summary>
        public string UserContextString
        {
            get
            {
                string theUserType = string.Empty;
               
                string theAuthContext = Resource.STATUS_UNAUTHENTICATED;

                // A live sign-in takes priority. Otherwise a valid cached base entitlement counts
                // as authenticated from the cache.
                if (this.Credentials.Authenticated)
                {
                    theAuthContext = Resource.STATUS_AUTHENTICATED_NOW;
                    theUserType = string.Format(Resource.FMT_USER_TYPE, this.UserInfo.Type);
                }
                else if (this.Entitlements.IsEntitlemntValid("synergy_base"))
                {
                    theAuthContext = Resource.STATUS_AUTHENTICATED_CACHE;
                    theUserType = string.Format(Resource.FMT_USER_TYPE, this.UserInfo.Type);
                }

                // Outside production, the authentication server mode is appended so logs show
                // which server was used.
                if (SynergySettings.Instance.IsProduction())
                {
                    return string.Format(Resource.FMT_CONTEXT, this.NetworkContextString, theAuthContext, theUserType);
                }
                else
                {
                    return string.Format(
                                Resource.FMT_CONTEXT_TEST,
                                this.NetworkContextString,
                                theAuthContext,
                                theUserType,
                                SynergySettings.Instance.GetAuthenticationServerMode());
                }
            }
        }

        /// <summary>
        /// Returns a string with all UserInfo content (assuming an instance of UserInfo isn't null)
        /// </summary>
        public string UserContentDump
        {
            get
            {
                if (this.userInfo != null)
                {
                    StringBuilder theDump = new StringBuilder();

                    // Every public property of the user is dumped. Values of password and cookie
                    // properties are masked.
                    Dictionary<string, string> userMap = this.GetObjectPropertiesAndValues(this.userInfo);

                    foreach (KeyValuePair<string, string> kVP in userMap)
                    {
                        string theValue = (kVP.Key.IndexOf("password", StringComparison.OrdinalIgnoreCase) >= 0 ||
                                           kVP.Key.IndexOf("cookie", StringComparison.OrdinalIgnoreCase) >= 0)
                                           ? "<hidden>"
                                           : kVP.Value;
                        theDump.AppendLine(string.Format("{0}: {1}", kVP.Key, theValue));
                    }

                    return theDump.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        #endregion Public Properties

        #region Public functions

        /// <summary>
        /// Launch an interactive prompt to authenticate
        /// </summary>
        public void RefreshCredentialsAndUserDetailsWithInteractivePrompt()
        {
            // Based on our environment, we need to choose how to instantiate and
            // provide implementations for each interface required by the Authenticator
            this.RefreshCredentialsAndUserDetailsWithInteractivePrompt(
                this.GetDefaultCredentialProvider(),
                this.GetDefaultUserProvider());
        }

        /// <summary>
        /// Launch an interactive prompt to authenticate
        /// </summary>
        /// <param name="credentialProvider">provide this to supply custom indentity to the authenticator</param>
        /// <param name="userProvider">provides custom assemble of a UserInfo instance for authenticator</param>
        public void RefreshCredentialsAndUserDetailsWithInteractivePrompt(
            IProvideApplicationCredentials credentialProvider,
            IProvideUserDetails userProvider)
        {
            // Missing providers fall back to the default providers. Because the no-argument
            // overload always passes non-null providers, this cannot recurse more than once.
            if (credentialProvider == null || userProvider == null)
            {
                this.RefreshCredentialsAndUserDetailsWithInteractivePrompt();
                return;
            }

            // Using dependency injection, we supply the Authenticator with
            // an instance of the implementation.
            Authenticator auth = new Authenticator(credentialProvider, userProvider);

            InteractiveLoginResult result = auth.AuthenticateAndFetchUserInformationInteractive();

            // Credentials and user are replaced only on Ready. Any other outcome keeps the
            // previous state but still records the response type below.
            if (result.ResponseType == InteractiveLoginResult.LoginResponseType.Ready)
            {
                this.Credentials = result.Credentials;
                // Credentials are assigned before UserInfo. The UserInfo setter rebuilds
                // Entitlements for the new user.
                this.UserInfo = result.UserInfo;

                // After a successful login and entitlement retrieval we must save the
                // information to the user cache for later use.
                this.UserCache.SaveUserToCache(this.UserInfo);
            }
           
            // This is recorded whatever the result, so it reflects the latest attempt even when
            // the attempt failed.
            this.LastAuthCondition = result.ResponseType;

            // This checks the current credentials, so a failed attempt after an earlier live
            // sign-in leaves the flag set. The flag is never cleared.
            if (this.Credentials != null && this.Credentials.Authenticated)
            {
                this.instanceLoginWasLive = true;
            }
        }

        /// <summary>
        /// Returns true as long as RefreshCredentialsAndUserDetailsWithInteractivePrompt
        /// was invoked after app startup and ApplicationCredentials.Authenticated was also true
        /// after said call
        /// </summary>
        public bool InstanceLoginWasLive
        {
            get { return this.instanceLoginWasLive; }
        }

        /// <summary>
        /// Returns true as long as a test against the configured validation uri
        /// results in an OK response.  This implementation only considers
        /// the web request response.
        /// </summary>
        /// <returns></returns>
        public bool IsSynergyValidationUrlReachable()
        {
            return this.DetermineSynergyValidationSiteStatus() == HttpStatusCode.OK;
        }

        /// <summary>
        /// Makes an HttpWebRequest without headers (cookies),
        /// and without profiles, just the basic request/response test for the
        /// configured validation Url.  Note: The downside here is that we get get unauthorized
        /// and forbidden as well.... which is likely enough.
        /// </summary>
        /// <returns>The HTTP status code from the response</returns>
        public HttpStatusCode DetermineSynergyValidationSiteStatus()
        {
            InternetUtil util = InternetUtil.Instance;

            // The request uses plain http with no cookies, so the status comes from the server
            // alone and not from a session.
            HttpWebRequest webRequest = util.CreateHttpRequest(
                                           string.Format("http://{0}/", FrameworkUtil.Instance.SynergyWebIp),
                                           "GET");            

            try
            {
                // A response without HTTP data gives null, and reading StatusCode then throws. The
                // catch below reports that as ServiceUnavailable.
                using (HttpWebResponse httpWebResponse = (HttpWebResponse)util.GetHttpWebResponse(webRequest))
                {
                    return httpWebResponse.StatusCode;
                }
            }
            catch (Exception exc)
            {
                this.Trace(string.Format("Unable to obtain web response agianst validation url. Exception: {0} Stack Trace: {1}", exc.Message, exc.StackTrace));
            }
            
            // Any failure to get a status is reported as 503, so callers treat it as unreachable.
            return HttpStatusCode.ServiceUnavailable;
        }

        #endregion Public functions

        #region Private functions
        private IProvideApplicationCredentials GetDefaultCredentialProvider()
        {
            // One provider type implements both credential and user-detail lookups. A new instance
            // is made for each call.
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

        private Dictionary<string, string> GetObjectPropertiesAndValues(object obj)
        {
            if (obj == null)
            {
                return new Dictionary<string, string>();
            }

            PropertyInfo[] props = obj.GetType().GetProperties();

            Dictionary<string, string> propValuePairs = new Dictionary<string, string>();

            foreach (PropertyInfo info in props)
            {
                // Indexed properties would throw on GetValue(obj, null). Each getter runs twice,
                // and a null value shows as "<null>".
                propValuePairs.Add(
                    info.Name,
                    info.GetValue(obj, null) == null ? "<null>" : info.GetValue(obj, null).ToString());
            }

            return propValuePairs;
        }

        private void Trace(string data)
        {
            Tracing.Instance.Trace(data, "GaldaLor.Synergy.Common.SynergyUserCredentials", Tracing.TraceLevel.ALL);
        }

        #endregion Private functions
    }
}
