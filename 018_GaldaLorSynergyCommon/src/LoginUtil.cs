/*
 * Signs the user in to the support portal over HTTP and keeps the session and entitlement state on
 * the shared current user. GetContextAndLogin first probes the network to pick an internal or
 * external context. Login then reads any saved encrypted credentials, prompts through a dialog on
 * a separate STA thread when they are missing or rejected, and posts them to the login page,
 * judging the outcome from the single sign-on cookies in the reply. After sign-on,
 * GetEnvDumpAndUserType reads the portal's environment dump to derive the user type, and
 * SetUserTypeAndEntitlements fills the entitlement dictionary whose expiry dates
 * GetEntitlementState checks. The single instance holds the detected context and a poison flag
 * that these methods share.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows.Input;
using GaldaLor.Synergy.BootStrap;
using GaldaLor.Synergy.Common.Model;
using GaldaLor.Synergy.Common.Properties;
using GaldaLor.Synergy.Common.Utility;
using GaldaLor.Synergy.Common.View;
using GaldaLor.Synergy.Common.ViewModel;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Resources;

namespace GaldaLor.Synergy.Common
{
	/// <summary>
	/// Only one instance exists, reached through Instance, because the constructor is private.
	/// </summary>
	public class LoginUtil
	{
		/// <summary>
		/// DetectContext sets this; Unknown means no probe URL answered, and GetContextAndLogin
		/// then skips login.
		/// </summary>
		public enum LoginContext
		{
			Unknown = 0,
			Internal = 1,
			External = 2
		}

		/// <summary>
		/// Negative values are failures. Login(string, string) only produces Success,
		/// InvalidPassword or CantConnect, and the prompting Login adds Canceled.
		/// </summary>
		public enum LoginResult
		{
			Unknown = 0,
			Success = 1,
			Canceled = -1,
			UnknownUser = -11,
			InvalidPassword = -12,
			CantConnect = -21,
			Unreachable = -22,
		}

		/// <summary>
		/// Only Valid passes IsEntitlemntValid; the other values say why an entitlement is refused.
		/// </summary>
		public enum EntitlementState
		{
			Valid = 1,
			Missing = 0,
			Expired = -1,
			NoBase = -2,
			Poison = -3,
		}

		static LoginUtil instance = null;
		static readonly object objLock = new Object();

		private LoginUtil()
		{
		}

		/// <summary>
		/// The instance is created under objLock, so concurrent first callers all get the same
		/// object. The reference never changes once set, so reading it after the lock is released
		/// returns that object.
		/// </summary>
		public static LoginUtil Instance
		{
			get
			{
				lock (objLock)
				{
					if (instance == null)
					{
						instance = new LoginUtil();
					}
				}

				return instance;
			}
		}

        public User User => User.CurrentUser;
        public LoginContext Context => context;
		/// <summary>
		/// Only DetectContext writes this, and it stays Unknown until that method runs.
		/// </summary>
		LoginContext context;
		/// <summary>
		/// Set when the entitlement list contains synergy_none and cleared at the start of
		/// SetUserTypeAndEntitlements. While it is set, GetEntitlementState reports every present,
		/// unexpired entitlement as Poison.
		/// </summary>
		private bool poisonPill;

		/// <summary>
		/// A live session shows as authenticated now. Without one, a still-valid synergy_base
		/// entitlement shows as authenticated from cache. Builds other than production add the
		/// authentication server mode as a fourth format argument.
		/// </summary>
		public object ContextString
		{
			get
			{
				string userTypeName = string.Empty;
				string authenticatedName = Resource.STATUS_UNAUTHENTICATED;
				if (User.Authenticated)
				{
					authenticatedName = Resource.STATUS_AUTHENTICATED_NOW;
					userTypeName = string.Format(Resource.FMT_USER_TYPE, User.UserTypeString);
				}
				else if (IsEntitlemntValid("synergy_base"))
				{
					authenticatedName = Resource.STATUS_AUTHENTICATED_CACHE;
					userTypeName = string.Format(Resource.FMT_USER_TYPE, User.UserTypeString);
				}

				if (SynergySettings.Instance.IsProduction())
				{
					return string.Format(Resource.FMT_CONTEXT, NetworkContext, authenticatedName, userTypeName);
				}

				return string.Format(Resource.FMT_CONTEXT_TEST, NetworkContext, authenticatedName, userTypeName, SynergySettings.Instance.GetAuthenticationServerMode() );
			}
		}
		public string NetworkContext { get { return GetNetworkContextString(Context); } }

		public string GetNetworkContextString(LoginContext context)
		{
			string result = Resource.CONTEXT_UNKNOWN;
			if (context == LoginContext.Internal) result = Resource.STATUS_INTERNAL;
			else if (context == LoginContext.External) result = Resource.STATUS_EXTERNAL;
			return result;
		}

		#region Login
		/// <summary>
		/// Staging settings switch every login URL and the fallback cookie's domain to the stage
		/// host.
		/// </summary>
		private static string LoginHost => SynergySettings.Instance.IsStaging() ? LoginHostStage : LoginHostProd;
		private const string LoginHostProd = "login.galdalor.com";
		private const string LoginHostStage = "login-stage.galdalor.com";
		/// <summary>
		/// A GET on this URL makes the server issue an ObFormLoginCookie; the query string is
		/// already URL-encoded.
		/// </summary>
		private string ObFormLoginCookieUrl => string.Format("https://{0}/sso/jsp/authnoam.jsp?doneURL=%2Fuser%2Floginsso&authnMech=oracle%3Afed%3Aauthentication%3Apassword-protected&ispassive=false", LoginHost);
		private string LoginURL             => string.Format("https://{0}/galdalor_action.html", LoginHost);
		/// <summary>
		/// Used when the form-login page answers but sets no ObFormLoginCookie. The cookie is
		/// scoped to the login action path on the current login host.
		/// </summary>
		private static Cookie Get_HardCoded_ObFormLoginCookie()
		{
			return new Cookie("ObFormLoginCookie", "wh%3Dsupport%20wu%3D%2Fportal%3F_nfpb%3Dtrue%26_pageLabel%3Dmysupport%20wo%3D1%20rh%3Dhttp%3A%2F%2Fsupport.galdalor.com%20ru%3D%2Fportal%20rq%3D_nfpb%253Dtrue%2526_pageLabel%253Dmysupport", "/galdalor_action.html", LoginHost);
		}
		/// <summary>
		/// Becomes true once credentials are typed into the dialog in this process; nothing here
		/// sets it back to false.
		/// </summary>
		public bool ResetLastLoginTimeDiff => resetLastLoginTimeDiff;

		/// <summary>
		/// Copies the session cookie into the embedded web browser so pages opened there share the
		/// login. With no session it writes ObSSOCookie=loggedoutcontinue for the whole domain, the
		/// same value that Login reads as a failed sign-on.
		/// </summary>
		public bool SetWebBrowserLoginCookie()
		{
			string sessionCookieString = User.SetSessionCookieString;
			string url = string.Format("http://{0}", LoginHost);

			if (sessionCookieString.Length <= 0)
			{
				sessionCookieString = string.Format("{0}={1}; path=/; domain=.galdalor.com", "ObSSOCookie", "loggedoutcontinue");
			}
    
			return InternetUtil.Instance.SetWebBrowserControlCookie(url, null, sessionCookieString);
		}

		/// <summary>
		/// Login runs only when a context was found. With skipNetworkCheck true, DetectContext
		/// always returns Unknown, so no login takes place.
		/// </summary>
		public void GetContextAndLogin(bool skipNetworkCheck)
		{
			LoginContext context = DetectContext(skipNetworkCheck);

			if( context != LoginContext.Unknown )
			{
				Login();
			}
		}

		/// <summary>
		/// Returns null when the GET gets no response. Login passes that null to
		/// CookieContainer.Add, which throws, and the attempt ends as CantConnect.
		/// </summary>
		private Cookie GetObFormLoginCookie()
		{
			var internetUtil = InternetUtil.Instance;
			HttpWebRequest request = internetUtil.CreateHttpRequest(ObFormLoginCookieUrl, "GET");
			var cookieContainer = new CookieContainer();

			request.CookieContainer = cookieContainer;

			var response = internetUtil.GetHttpWebResponse(request) as HttpWebResponse;
			if (response != null)
			{
				using (response)
				{
					// The cookie is read from the raw response headers, and the fixed cookie is used
					// when the server sent none.
					return internetUtil.GetCookieFromResponseHeaders(response.Headers, "ObFormLoginCookie") ?? Get_HardCoded_ObFormLoginCookie();
				}
			}

			return null;
		}

		private bool resetLastLoginTimeDiff;

		/// <summary>
		/// Runs the whole interactive sign-on and returns the result of the last post, or Canceled
		/// if the user leaves a field empty.
		/// </summary>
		public LoginResult Login()
		{
			LoginResult loginResult = LoginResult.Unknown;
			SynergySettings settings = SynergySettings.Instance;

			// Stores the status code of the reachability probe, or Unused when there was no
			// response, before any credentials are used.
			settings.SetValue("Authentication", "bSynergyEntitlementsPing", CheckValidationUrlIsReachable().ToString());

			// If bSaveCredentials == 0 then this is the first try at reading the entitlement web service.
			// If credentials are invalid, we will prompt for it again.
			// set to false by default
			bool saveCredentials = bool.Parse( settings.GetValue( "Authentication", "bSaveCredentials", "false" ) );

			string userName = string.Empty;
			string password = string.Empty;
			// Counts the posts made. The first pass uses stored credentials without a prompt, and
			// every later pass prompts.
			int tryCount = 0;

			// get current credentials to use for login
			// if saveCredentials is false, we are not supposed to be decrypting the username and password.
			if( saveCredentials )
			{
				userName = settings.GetValue( "Authentication", "strUsername", string.Empty );
				password = settings.GetValue( "Authentication", "strPassword", string.Empty );
			}

			// cleanup username/password in case encrypt/decrypt got out of synch and username is set but not password
			// reset credentials in this case
			if( userName.Length > 0 )
			{
				// A failed decrypt returns null, which becomes an empty string and forces a prompt
				// on the first pass.
				userName = Crypto.Instance.DecryptIniValue( userName );
				if( userName == null )
				{
					userName = string.Empty;
				}
			}

			if( password.Length > 0 )
			{
				password = Crypto.Instance.DecryptIniValue( password );
				if( password == null )
				{
					password = string.Empty;
				}
			}

			// tryCount <= 0 makes the body run at least once. After that it repeats until Success
			// and leaves early only on Canceled or CantConnect, so InvalidPassword prompts again
			// each time.
			while( loginResult != LoginResult.Success || tryCount <= 0 )
			{
				// if we have no username and password, or the last try failed, ask the user
				if( userName.Length <= 0 || password.Length <= 0 || tryCount > 0 )
				{
					// get user's credentials - login user since last login credentials where not good
					string error = string.Empty;

					// The previous post's result picks the error text; the first prompt shows
					// none.
					if( loginResult == LoginResult.UnknownUser )
					{
						error = Resource.MSG_LOGIN_INVALID_USERNAME;
					}
					else if( loginResult == LoginResult.InvalidPassword )
					{
						error = Resource.MSG_LOGIN_INVALID_PASSWORD;
					}

					// show login form on a new thread
					NowLoginViewModel login = OpenLoginViewOnThread(userName, password, error, saveCredentials);

					// Either field left empty counts as cancel.
					bool loginCanceled = ( string.IsNullOrEmpty( login.UserName ) || string.IsNullOrEmpty( login.Password ) );
					if( loginCanceled )
					{
						// user canceled entering credentials, stop the login process
						return LoginResult.Canceled;
					}

					// The save choice made in the dialog overrides the one read from settings.
					userName = login.UserName;
					password = login.Password;
					saveCredentials = login.SaveCredentials;

					// if user is saving credentials, save them
					if( saveCredentials )
					{
						settings.SetValue( "Authentication", "strUsername", Crypto.Instance.EncryptIniValue(userName) );
						settings.SetValue( "Authentication", "strPassword", Crypto.Instance.EncryptIniValue(password) );
					}
					else
					{
						// Unticking save removes both stored values by writing null.
						settings.SetValue( "Authentication", "strUsername", null );
						settings.SetValue( "Authentication", "strPassword", null );
					}

					settings.SetValue( "Authentication", "bSaveCredentials", saveCredentials.ToString() );

					// Records that fresh credentials were typed, stamps the encrypted Unix time
					// and clears the expired flag.
					resetLastLoginTimeDiff = true;

					settings.SetValue( "Authentication", "lastTimeStamp", Crypto.Instance.EncryptIniValue( TimeUtil.GetUnixTime().ToString() ) );
					settings.SetValue( "Authentication", "userExpired", "false" );
				}

				// tryCount rises before the post, so if this post fails the next pass prompts.
				tryCount++;
				loginResult = Login( userName, password );

				// if we can't connect, stop trying
				if( loginResult == LoginResult.CantConnect )
				{
					// CantConnect also covers any reply that is not a redirect, so such replies
					// end the loop without prompting again.
					break;
				}
			}

			return loginResult;
		}

		/// <summary>
		/// WPF needs an STA thread for its elements, so the dialog runs on a new one. Join blocks
		/// the caller until the dialog code returns, which means the captured view model is
		/// complete when it is read.
		/// </summary>
		NowLoginViewModel OpenLoginViewOnThread(string userName, string password, string errorMessage, bool saveCredentials)
		{
			NowLoginViewModel loginViewModel = null;

			Thread thread = new Thread(()=> {
                loginViewModel = OpenLoginView(userName, password, errorMessage, saveCredentials);
			});

		    thread.SetApartmentState(ApartmentState.STA);
			// A background thread does not keep the process alive if the app exits while the
			// dialog is open.
			thread.IsBackground = true;
			thread.Start();
			thread.Join();

			return loginViewModel;
		}

		/// <summary>
		/// Fills the dialog with the previous attempt's values and the error text. CloseDialogBox
		/// lets the view model close the dialog, and the view model is returned once Show returns.
		/// </summary>
		private NowLoginViewModel OpenLoginView(string userName, string password, string errorMessage, bool saveCredentials)
		{
			NowLoginViewModel loginViewModel = new NowLoginViewModel();
			loginViewModel.UserName = userName;
			loginViewModel.Password = password;
			loginViewModel.Error = errorMessage;
			loginViewModel.SaveCredentials = saveCredentials;

			NowLoginView loginView = new NowLoginView();
			loginView.DataContext = loginViewModel;

			var dialogBox = new DialogBox();
			loginViewModel.CloseDialogBox = new ComposableCommand(dialogBox.Close);

			// Puts focus on the user name field when the dialog opens.
			FocusManager.SetFocusedElement( loginView, loginView.txtUserName );

			dialogBox.Show( loginView, "GaldaLor Synergy Authentication", Icons.GaldaLorIcon, null, false );
			return loginViewModel;
		}

		/// <summary>
		/// Builds the form body with URL-encoded values; for example, the name "a b" is sent as
		/// user=a+b. If encoding throws, it returns an empty array and the request carries no body.
		/// </summary>
		private byte[] GetLoginHttpPostData(string username, string password)
		{
			string encodedData = string.Empty;
			try
			{
				encodedData = string.Format("user={0}&password={1}&action=login&postpreservationdata=", HttpUtility.UrlEncode(username), HttpUtility.UrlEncode(password));
			}
			catch (Exception)
			{
				encodedData = null;
			}

			if (encodedData == null)
			{
				return new byte[0];
			}

			var data = Encoding.UTF8.GetBytes(encodedData);

			return data;
		}

		/// <summary>
		/// Makes one post of the credentials. Success needs a 302 reply that carries an ObSSOCookie
		/// other than loggedoutcontinue and an ObFormLoginCookie of done; the second cookie is not
		/// needed on staging. loggedoutcontinue gives InvalidPassword. Anything else, exceptions
		/// included, gives CantConnect and clears the user's login fields.
		/// </summary>
		public LoginResult Login(string username, string password)
		{			LoginResult result = LoginResult.Unknown;
			bool successfulConnect = false;
			bool stagingTest = SynergySettings.Instance.IsStaging();
			bool httpsCallbackSet = false;
			HttpWebResponse response = null;

			try
			{
				InternetUtil internetUtil = InternetUtil.Instance;

				// The previous session is cleared before anything is sent, so a failed attempt
				// never leaves an older cookie on the user.
				User.SessionCookie = null;
				this.SetWebBrowserLoginCookie();
				// This is paired with RestoreHttpsCallback, which runs after the reply is handled.
				internetUtil.SetHttpsCallback(null);
				httpsCallbackSet = true;

				byte[] data = this.GetLoginHttpPostData(username, password);
				int dataLength = data.Length;
				HttpWebRequest request = internetUtil.CreateHttpPostRequest(LoginURL, dataLength);

				// There are two cookies we need: ObFormLoginCookie and ObSSOCookie
				request.CookieContainer.Add(GetObFormLoginCookie());

				string redirectUrl = string.Empty;
				response = internetUtil.PostHttpData( request, data, ref redirectUrl );

				// Only a 302 redirect counts as having reached the login service.
				if (response != null && response.StatusCode == HttpStatusCode.Found)
				{
					successfulConnect = true;

					// gotLoginCookie -- This is no longer valid, it's now 'done' so we can't identify a failed login by this.
					bool gotLoginCookie = false;
					bool foundNowCookie = false;
					bool gotSignOnCookie = false;

					foreach (Cookie cookie in response.Cookies)
					{
						// Cookie names and values are compared without regard to case.
						if (StringComparer.InvariantCultureIgnoreCase.Compare(cookie.Name, "ObSSOCookie") == 0)
						{
							foundNowCookie = true;

							if (StringComparer.InvariantCultureIgnoreCase.Compare(cookie.Value, "loggedoutcontinue") == 0)
							{
								// The loop stops at the signed-out marker, so cookies after it are
								// not examined.
								gotSignOnCookie = true;
								break;
							}

							// Any other ObSSOCookie value becomes the session; a later one in the
							// list replaces an earlier one.
							User.SessionCookie = cookie;
						}
						else if (StringComparer.InvariantCultureIgnoreCase.Compare(cookie.Name, "ObFormLoginCookie") == 0 && StringComparer.InvariantCultureIgnoreCase.Compare(cookie.Value, "done") == 0)
						{
							gotLoginCookie = true;
						}
					}

					if (gotSignOnCookie)
					{
						result = LoginResult.InvalidPassword;
						User.InvalidPassword = true;
						User.SessionCookie = null;
						User.BadLoginName = username;
						User.LoginName = String.Empty;

						// The metric text is the rejected name and the machine id joined by a
						// comma, for example "jdoe,PC1".
						string metric = string.Format("{0},{1}", User.BadLoginName, SystemInfo.Instance.ComputerIdForSSO);
						FrameworkUtil.Instance.Framework.LogMetrics("com.galdalor.pelnevan.synergy.SynergyApp", 121, 0, metric);
						Trace(string.Format("{0} {1}", 121, metric));
					}
					else
					{
						User.InvalidPassword = false;

						// On staging, the done form cookie is not required.
						if (foundNowCookie && (gotLoginCookie || stagingTest))
						{
							result = LoginResult.Success;

							User.LoginName = username;
							User.BadLoginName = String.Empty;

							string metric = string.Format("{0},{1}", User.LoginName, SystemInfo.Instance.ComputerIdForSSO);
							FrameworkUtil.Instance.Framework.LogMetrics("com.galdalor.pelnevan.synergy.SynergyApp", 120, 0, metric);
							Trace(string.Format("{0} {1}", 120, metric));

							// We have the login cookie set presumably for all the domains.
							SetWebBrowserLoginCookie();
						}
						else
						{
							// A redirect without the expected cookies is reported as CantConnect,
							// not as a bad password.
							successfulConnect = false;
						}
					}
				}

				internetUtil.RestoreHttpsCallback();
				httpsCallbackSet = false;
			}
			catch (Exception )
			{
				// Any exception, including one from the form-cookie fetch, ends as CantConnect.
				successfulConnect = false;
			}
			finally
			{
				if (response != null)
				{
					response.Close();
				}

				if (httpsCallbackSet)
				{
					InternetUtil.Instance.RestoreHttpsCallback();
				}
			}

			if (!successfulConnect)
			{
				result = LoginResult.CantConnect;

				User.InvalidPassword = false;
				User.LoginName = string.Empty;
				User.BadLoginName = string.Empty;
				User.SessionCookie = null;

				Trace("FAILED successfulConnect");
			}

			return result;
		}
		#endregion

		#region DataCollection

		/// <summary>
		/// Resets the context, then probes the internal host before the update URL.
		/// ForceExternalContext skips the internal probe. With skipNetworkCheck the method returns
		/// Unknown without sending any request.
		/// </summary>
		public LoginContext DetectContext(bool skipNetworkCheck = false)
		{
            context = LoginContext.Unknown;
            if (!skipNetworkCheck)
			{
				// We must detect internal network first because support.galdalor.com lets us in for both contexts.
				if (!ModCommon.ForceExternalContext)
				{
					context = GetLoginContext("http://my.galdalor.com/");
				}

				if (context == LoginContext.Unknown)
				{
					context = GetLoginContext(UpdateUtil.UrlSynergyUpdateInfo);
				}
			}
			return context;
		}

        /// <summary>
        /// A non-empty reply means the host answered. For the internal probe URL, the host is
        /// resolved and every address must have a first byte of 10 to give Internal, which also
        /// holds for an empty address list. A reply from any other URL gives External, and no reply
        /// gives Unknown.
        /// </summary>
        private LoginContext GetLoginContext(string url)
        {
            string response = GetHTTPResponse(url);
            if (!string.IsNullOrEmpty(response) && response.Length > 0)
            {
                if (string.Compare(url, "http://my.galdalor.com/") == 0)
                {
                    // A request object is built only to get the host name from the URL.
                    string host = InternetUtil.Instance.CreateHttpRequest(url, "get").Host;
                    // Any address outside the internal range means we are external.
                    foreach (IPAddress ip in Dns.GetHostAddresses(host))
                    {
                        if (ip.GetAddressBytes()[0] != 10)
                        {
                            return LoginContext.External;
                        }
                    }
                    return LoginContext.Internal;
                }
                return LoginContext.External;
            }
            Trace("LoginContext.Unknown");
            return LoginContext.Unknown;
        }

		/// <summary>
		/// Sends the current session cookie, which may be null, and turns a null reply into an
		/// empty string.
		/// </summary>
		private string GetHTTPResponse(string url)
		{
			var internetUtil = InternetUtil.Instance;
			var cookie = this.User.SessionCookie;
			object respObj = internetUtil.GetHttpResponse(url, cookie);
			var result = respObj == null ? string.Empty : respObj.ToString();
			return result;
		}

		/// <summary>
		/// The checks run in order: an absent entitlement gives Missing, a past expiry gives
		/// Expired, and the poison flag gives Poison. synergy_base is then Valid on its own, while
		/// any other entitlement is Valid only if synergy_base is. For example, a future
		/// synergy_sdsadv with an expired synergy_base gives NoBase.
		/// </summary>
		public EntitlementState GetEntitlementState(string entitlement)
		{
			EntitlementState result = EntitlementState.Missing;

			if (User.Entitlements.ContainsKey(entitlement))
			{
				DateTime dateExp = GetEntitlementExpiration(entitlement);
				// Expiry is 23:59:59 local on the stored day, so an entitlement stays valid
				// through that whole day. MaxValue never expires, and MinValue is always expired.
				if (DateTime.Compare(dateExp, DateTime.Now) < 0)
				{
					Trace("Expired");
					result = EntitlementState.Expired;
				}
				else if (this.poisonPill)
				{
					Trace("P");
					result = EntitlementState.Poison;
				}
				else if (StringComparer.InvariantCultureIgnoreCase.Compare(entitlement, "synergy_base") == 0)
				{
					Trace("Base");
					result = EntitlementState.Valid;
				}
				else
				{
					result = IsEntitlemntValid("synergy_base") ? EntitlementState.Valid : EntitlementState.NoBase;
					Trace($"Extended {result}");
				}
			}

			return result;
		}

		/// <summary>
		/// An unknown entitlement reports MaxValue, the same as an undated one, so callers must
		/// check presence separately.
		/// </summary>
		public DateTime GetEntitlementExpiration(string entitlement)
		{
			DateTime result = DateTime.MaxValue;

			if (User.Entitlements.ContainsKey(entitlement))
			{
				result = User.Entitlements[entitlement];
			}

			return result;
		}

		public bool IsEntitlemntValid(string entitlement)
		{
			EntitlementState state = GetEntitlementState(entitlement);

			var result = (state == EntitlementState.Valid);

			return result;
		}

		/// <summary>
		/// Replaces all entitlements. It clears the dictionary and the poison flag and grants
		/// defaults by type: Employee also gets synergy_sdsadv, and Oem, Customer and Unknown get
		/// none. It then adds the server's list and always returns true.
		/// </summary>
		public bool SetUserTypeAndEntitlements(string userType, List<string> entitlements)
		{
			this.User.Type = GetUserType(userType);
			this.poisonPill = false;
			this.User.Entitlements.Clear();

			switch (this.User.Type)
			{
				case User.UserType.Employee:
					AddEntitlement("synergy_base");
					AddEntitlement("synergy_sdsadv");
					break;
				case User.UserType.Contractor:
					AddEntitlement("synergy_base");
					break;
				case User.UserType.Partner:
					AddEntitlement("synergy_base");
					break;
			}

			foreach (string entitlement in entitlements)
			{
				// For example, " Synergy_Base:YYYYMMDD" is stored as synergy_base with that date,
				// and the dated entry replaces the undated default because the earlier expiry
				// wins.
				AddEntitlement(entitlement.Trim().ToLower());
			}

			return true;
		}

		/// <summary>
		/// Fills name, email and login from a dump of &amp;-separated fields, trying fallback keys
		/// in order when a value comes back empty. A null or empty dump leaves the user unchanged,
		/// and the method always returns true.
		/// </summary>
		public bool SetUserInfoFromEnvDump(string environmentDump)
		{
			if (!string.IsNullOrEmpty(environmentDump))
			{
				User.FirstName = GetEnvDumpValue(environmentDump, "HTTP_FIRSTNAME: ");
				User.LastName = GetEnvDumpValue(environmentDump, "HTTP_LASTNAME: ");
				User.EmailAddress = GetEnvDumpValue(environmentDump, "HTTP_MAIL: ");
				if (string.IsNullOrEmpty(User.EmailAddress))
				{
					User.EmailAddress = GetEnvDumpValue(environmentDump, "email: ");
				}
				User.LoginName = GetEnvDumpValue(environmentDump, "userID: ");
				if (string.IsNullOrEmpty(User.LoginName))
				{
					User.LoginName = GetEnvDumpValue(environmentDump, "HTTP_CRMLOGINALIAS: ");
				}
				if (string.IsNullOrEmpty(User.LoginName))
				{
					User.LoginName = GetEnvDumpValue(environmentDump, "HTTP_CRMLOGIN: ");
				}
			}
			return true;
		}

		/// <summary>
		/// Returns the text between the key and the next '&amp;'; for example, "HTTP_MAIL:
		/// x1&amp;y" with the key "HTTP_MAIL: " gives "x1". With no '&amp;' after the key, or an
		/// empty value, it returns an empty string, so the last field of the dump is never read.
		/// </summary>
		private string GetEnvDumpValue(string environmentDump, string keyName)
		{
			string result = string.Empty;
			int idxName = environmentDump.IndexOf(keyName);
			if (idxName >= 0)
			{
				idxName += keyName.Length;
				int idxEndValue = environmentDump.IndexOf("&", idxName);
				if (idxEndValue > idxName)
				{
					result = environmentDump.Substring(idxName, idxEndValue - idxName);
				}
				else
				{
					result = string.Empty;
				}
			}

			return result;
		}

		/// <summary>
		/// Splits "name:YYYYMMDD", taking four digits for the year and two each for the month and
		/// day. With no colon there is no expiry (MaxValue), and digits that fail to parse also
		/// keep MaxValue. Text too short to cut, such as "x:12", or an impossible date such as
		/// month 13, throws and sets MinValue, so the entitlement is already expired.
		/// </summary>
		private void AddEntitlement(string entitlementValue)
		{
			string entitlement = entitlementValue;
			DateTime entitlementDate = DateTime.MaxValue;

			int idxIndex = entitlementValue.IndexOf(':');
			if (idxIndex >= 0)
			{
				entitlement = entitlementValue.Substring(0, idxIndex);

				try
				{
					string year = entitlementValue.Substring(idxIndex + 1, 4);
					string month = entitlementValue.Substring(idxIndex + 5, 2);
					string day = entitlementValue.Substring(idxIndex + 7, 2);

					int expYear = 0;
					int expMonth = 0;
					int expDay = 0;

					if (int.TryParse(year, out expYear) && int.TryParse(month, out expMonth) && int.TryParse(day, out expDay))
					{
						entitlementDate = new DateTime(expYear, expMonth, expDay, 23, 59, 59, DateTimeKind.Local);
					}
				}
				catch 
				{
					entitlementDate = DateTime.MinValue;
				}
			}

			AddEntitlement(entitlement, entitlementDate);
		}
		/// <summary>
		/// synergy_none sets the poison flag and is still stored. For a duplicate name the earlier
		/// expiry is kept; for example, MaxValue followed by a dated entry leaves the dated one.
		/// </summary>
		private void AddEntitlement(string entitlement, DateTime expirationDate)
		{
			if (StringComparer.InvariantCultureIgnoreCase.Compare(entitlement, "synergy_none") == 0)
			{
				this.poisonPill = true;
			}

			if (this.User.Entitlements.ContainsKey(entitlement))
			{
				DateTime entitlementDate = User.Entitlements[entitlement];
				if (DateTime.Compare(expirationDate, entitlementDate) < 0)
				{
					User.Entitlements[entitlement] = expirationDate;
				}
			}
			else
			{
				User.Entitlements.Add(entitlement, expirationDate);
			}
		}

		/// <summary>
		/// Looks up the type by its display string in User.UserTypes without regard to case. The
		/// first match wins, and no match gives Unknown.
		/// </summary>
		public User.UserType GetUserType(string userType)
		{
			User.UserType type = User.UserType.Unknown;

			foreach (var pair in User.UserTypes)
			{
				if (StringComparer.InvariantCultureIgnoreCase.Compare(pair.Value, userType) == 0)
				{
					type = pair.Key;
					break;
				}
			}

			Trace(string.Format("userType {0}", type));

			return type;
		}
		/// <summary>
		/// Returns true if any entitlement has an expiry date at all, whether past or future.
		/// </summary>
		public bool CheckForExpiringEntitlements()
		{
			bool result = false;

			foreach (string key in User.Entitlements.Keys)
			{
				DateTime dateExp = GetEntitlementExpiration(key);
				if (dateExp.CompareTo(DateTime.MaxValue) < 0)
				{
					TimeSpan timeSpan = dateExp.Subtract(DateTime.Now);
					double days = timeSpan.TotalDays;
					result = true;
				}
			}

			return result;
		}

		/// <summary>
		/// Builds display text with entries separated by ";  " and a short date in parentheses only
		/// for dated ones, for example "synergy_base;  synergy_x (date)".
		/// </summary>
		public string GetEntitlements()
		{
			var result = new StringBuilder();

			foreach (string key in User.Entitlements.Keys)
			{
				DateTime dateExp = User.Entitlements[key];

				if (result.Length > 0)
				{
					result.Append(";  ");
				}

				result.Append(key);
				if (dateExp.CompareTo(DateTime.MaxValue) < 0)
				{
					result.AppendFormat(" ({0})", dateExp.ToShortDateString());
				}
			}

			return result.ToString();
		}

		/// <summary>
		/// Stores the cookie as the session, fills the collection from the environment dump and
		/// sets the user type. It returns "UserType: " plus the matched raw lines, URL-encoded.
		/// GetEnvDump clears the collection first, so entries the caller put in are lost; USER_TYPE
		/// is added afterwards.
		/// </summary>
		public string GetEnvDumpAndUserType(bool skipNetworkCheck, Cookie loginCookie, Dictionary<string, string> collection)
		{
			User.SessionCookie = loginCookie;
			if (collection == null)
			{
                collection = new Dictionary<string, string>();
			}

			this.GetEnvDump(skipNetworkCheck, loginCookie, collection);
            DetermineLoginUserType(collection);

			string result = "UserType: " + this.User.UserTypeString;
			if (collection.ContainsKey("ALL_INPUT_VALUES"))
			{
				result += collection["ALL_INPUT_VALUES"];
			}

			collection.Add("USER_TYPE", User.UserTypeString);

			return HttpUtility.UrlEncode(result);
		}

        /// <summary>
        /// Fetches the envdump page with the cookie and keeps only listed "HTTP_NAME: value" lines.
        /// Each kept line stores the name and value and appends "&amp;" plus the whole line to
        /// ALL_INPUT_VALUES; for example, "HTTP_MAIL: x" adds HTTP_MAIL→x and "&amp;HTTP_MAIL: x".
        /// </summary>
        public void GetEnvDump(bool skipNetworkCheck, Cookie loginCookie, Dictionary<string, string> collection)
        {
            List<string> listKeys = new List<string>();
            listKeys.Add("HTTP_AGREEMENTTYPE");
            listKeys.Add("HTTP_CONTACT_ENTITLEMENT");
            listKeys.Add("HTTP_SITE_ENTITLEMENT");
            listKeys.Add("HTTP_COMPANY_ENTITLEMENT");
            listKeys.Add("HTTP_CRMCUSTOMERTYPE");
            listKeys.Add("HTTP_CUSTOMERTYPE");
            listKeys.Add("HTTP_FIRSTNAME");
            listKeys.Add("HTTP_LASTNAME");
            listKeys.Add("HTTP_OEMPARTNER");
            listKeys.Add("HTTP_SM_USERDN");  // look for ...ou=internal or ...ou=external
            listKeys.Add("HTTP_COMPANYNAME");
            listKeys.Add("HTTP_SITENAME");
            listKeys.Add("HTTP_MAIL");
            listKeys.Add("HTTP_LOGIN");     // is in the format uid=<user>,ou=internal,o=galdalor.com
            listKeys.Add("HTTP_UID");
            listKeys.Add("HTTP_VANPERSONID");
            listKeys.Add("HTTP_SECURE_PERSON");
            listKeys.Add("HTTP_COMPANYCOUNTRY");
            listKeys.Add("HTTP_COMPANYNAME");
            listKeys.Add("HTTP_CRMCOMPANYID");
            listKeys.Add("HTTP_CRMCONTACTID");
            listKeys.Add("HTTP_CRMLOGINALIAS");
            listKeys.Add("HTTP_CRMLOGIN");
            listKeys.Add("HTTP_CRMSITEID");
            listKeys.Add("HTTP_EMPLOYEE_USERNAME");
            listKeys.Add("HTTP_FIRSTNAME");
            listKeys.Add("HTTP_LASTNAME");
            listKeys.Add("HTTP_LOGIN");
            listKeys.Add("HTTP_MAIL");
            listKeys.Add("HTTP_PARTNERTYPE");
            listKeys.Add("HTTP_SITECOUNTRY");

            collection.Clear();

            bool stagingTest = SynergySettings.Instance.IsStaging();

            object envResponse = InternetUtil.Instance.GetHttpResponse( stagingTest ? "https://stagesupport.galdalor.com/NOW/main/envdump.cgi" : "https://support.galdalor.com/NOW/main/envdump.cgi" , loginCookie );
            string envResult = envResponse == null ? string.Empty : envResponse.ToString();
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(envResult))
            {
                // Lines are split on '\r' and '\n', so values carry no trailing '\r'.
                string[] values = envResult.Split(new char[] { '\r', '\n' });
                foreach (string value in values)
                {
                    // The key must be HTTP_ followed by capitals or underscores, so lines such as
                    // "email: " are not collected here.
                    Regex envDump = new Regex("^(?<Key>HTTP_[A-Z_]+):\\s+(?<Value>.*)");
                    if (envDump.IsMatch(value))
                    {
                        Match match = envDump.Match(value);
                        string key = match.Groups["Key"].Value;
                        string valueData = match.Groups["Value"].Value;
                        if (listKeys.Contains(key))
                        {
                            collection.Add(key, valueData);
                            sb.AppendFormat("&{0}", value);
                        }
                    }
                }
            }
            collection.Add("ALL_INPUT_VALUES", sb.ToString());
        }

        /// <summary>
        /// "ou=internal" in HTTP_SM_USERDN gives Contractor when HTTP_VANPERSONID starts with 9,
        /// otherwise Employee. "ou=external" gives Partner for RESELLER, then Oem for any
        /// OEMPARTNER that is not NONE or empty, then Customer for "End User"; anything else stays
        /// Unknown. For example, an external RESELLER that also has an OEMPARTNER value is a
        /// Partner, because RESELLER is checked first.
        /// </summary>
        private User.UserType DetermineLoginUserType(Dictionary<string, string> collectionEnvironmentDump)
        {
            string userID = string.Empty;
            string loginName = string.Empty;
            string partnerType = string.Empty;
            string oemPartner = string.Empty;
            string value = string.Empty;

            string vpid = string.Empty;

            User.Type = User.UserType.Unknown;

            if (collectionEnvironmentDump.TryGetValue("HTTP_SM_USERDN", out value))
            {
                // e.g. "uid=<user>,ou=internal,o=galdalor.com"
                Regex loginParse = new Regex(@"uid=\S+,ou=(?<intext>internal|external),o=galdalor.com");
                if (loginParse.IsMatch(value))
                {
                    userID = loginParse.Match(value).Groups["intext"].Value;
                }
            }

            collectionEnvironmentDump.TryGetValue("HTTP_AGREEMENTTYPE", out value);       // : Subscription

            if (collectionEnvironmentDump.TryGetValue("HTTP_CRMCUSTOMERTYPE", out value))
            {
                partnerType = value;
            }

            if (collectionEnvironmentDump.TryGetValue("HTTP_OEMPARTNER", out value))
            {
                oemPartner = value;
            }

            if (collectionEnvironmentDump.TryGetValue("HTTP_VANPERSONID", out value))
            {
                vpid = value;
            }

            if (StringComparer.InvariantCultureIgnoreCase.Compare(userID, "internal") == 0)
            {
                if (vpid.StartsWith("9", StringComparison.Ordinal))
                {
                    User.Type = User.UserType.Contractor;
                }
                else
                {
                    User.Type = User.UserType.Employee;
                }
            }
            else if (StringComparer.InvariantCultureIgnoreCase.Compare(userID, "external") == 0)
            {
                if (StringComparer.InvariantCultureIgnoreCase.Compare(partnerType, "RESELLER") == 0)
                {
                    User.Type = User.UserType.Partner;
                }
                else if (StringComparer.InvariantCultureIgnoreCase.Compare(oemPartner, "NONE") != 0 && oemPartner.Length > 0)
                {
                    User.Type = User.UserType.Oem;
                }
                else if (StringComparer.InvariantCultureIgnoreCase.Compare(partnerType, "End User") == 0)
                {
                    User.Type = User.UserType.Customer;
                }
            }

            return User.Type;
        }

		/// <summary>
		/// Sends a GET to the root of the web IP from FrameworkUtil. No response is reported as
		/// HttpStatusCode.Unused, which Login stores as text.
		/// </summary>
		public HttpStatusCode CheckValidationUrlIsReachable()
		{
			var internetUtil = InternetUtil.Instance;
			HttpWebRequest request = internetUtil.CreateHttpRequest(string.Format("http://{0}/", FrameworkUtil.Instance.SynergyWebIp), "GET");
			var response = internetUtil.GetHttpWebResponse(request) as HttpWebResponse;
			if (response == null)
			{
				return HttpStatusCode.Unused;
			}

			using (response)
			{
				return response.StatusCode;
			}
		}

		/// <summary>
		/// Every message is written at level ALL under the class's full name.
		/// </summary>
		static void Trace(string data)
		{
			Tracing.Instance.Trace(data, "GaldaLor.Synergy.Common.LoginUtil", Tracing.TraceLevel.ALL);
		}
		#endregion DataCollection
	}
}
