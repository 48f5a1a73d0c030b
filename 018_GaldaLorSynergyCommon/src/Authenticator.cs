using System;
using System.Security.Authentication;
using System.Threading;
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
    /// Signs the user in through a credential provider and fetches the user's details through a
    /// user-details provider. The credentials saved in the settings (Authentication/strUsername and
    /// strPassword, encrypted, kept only while bSaveCredentials is true) are tried first; the
    /// interactive sign-in then asks through the login view until the provider accepts or the user
    /// cancels.
    /// </summary>
    public class Authenticator
    {
        private readonly IProvideApplicationCredentials credentialProvider;
        private readonly IProvideUserDetails userProvider;

        /// <summary>
        /// A provider that also supplies user details (as AnodeCredentialProvider does) serves both roles.
        /// </summary>
        public Authenticator(IProvideApplicationCredentials credentialProvider)
            : this(credentialProvider, credentialProvider as IProvideUserDetails)
        {
        }

        public Authenticator(IProvideApplicationCredentials credentialProvider, IProvideUserDetails userProvider)
        {
            this.credentialProvider = credentialProvider;
            this.userProvider = userProvider;
        }

        /// <summary>
        /// Signs in with the saved credentials, without asking the user. Without saved credentials the
        /// result is unauthenticated and says so.
        /// </summary>
        public ApplicationCredentials AuthenticateWithSynergyStoredCredentials()
        {
            string userName;
            string password;
            if (!ReadStoredCredentials(out userName, out password))
            {
                return new ApplicationCredentials(false, "No saved credentials. Please sign in and save your credentials in Options.");
            }

            Trace(string.Format("Sign-in with stored credentials through {0}.", credentialProvider.ProviderName));
            return credentialProvider.GetCredentials(userName, password, Resource.PROVIDER_CLIENTID);
        }

        /// <summary>
        /// Signs in and fetches the user. An unreachable provider gives NOT_REACHABLE without a prompt;
        /// saved credentials are tried once, then the login view asks again after each refusal; empty
        /// fields in it mean the user cancelled.
        /// </summary>
        public InteractiveLoginResult AuthenticateAndFetchUserInformationInteractive()
        {
            InteractiveLoginResult result = new InteractiveLoginResult();

            if (!credentialProvider.IsProviderReachable())
            {
                Trace(string.Format("{0} is not reachable.", credentialProvider.ProviderName));
                result.ResponseType = InteractiveLoginResult.LoginResponseType.NOT_REACHABLE;
                result.LoginErrorMessage = Resource.MSG_LOGIN_CANT_CONNECT;
                return result;
            }

            SynergySettings settings = SynergySettings.Instance;
            bool saveCredentials = settings.GetBooleanValue("Authentication", "bSaveCredentials", false);
            string userName;
            string password;
            bool prompt = !ReadStoredCredentials(out userName, out password);

            while (true)
            {
                if (prompt)
                {
                    NowLoginViewModel login = OpenLoginViewOnThread(userName, password, result.LoginErrorMessage, saveCredentials);
                    if (string.IsNullOrEmpty(login.UserName) || string.IsNullOrEmpty(login.Password))
                    {
                        result.ResponseType = InteractiveLoginResult.LoginResponseType.USER_CANCELLED;
                        return result;
                    }

                    userName = login.UserName;
                    password = login.Password;
                    saveCredentials = login.SaveCredentials;
                    StoreCredentials(settings, userName, password, saveCredentials);
                }

                result.UsernameUsedForAuthAttempt = userName;
                ApplicationCredentials credentials = credentialProvider.GetCredentials(userName, password, Resource.PROVIDER_CLIENTID);
                if (credentials.Authenticated)
                {
                    try
                    {
                        User user = userProvider.GetAuthenticatedUser(credentials);
                        if (user == null)
                        {
                            result.ResponseType = InteractiveLoginResult.LoginResponseType.UNKNOWN;
                            result.LoginErrorMessage = "Unable to obtain user information from the authentication service.";
                            return result;
                        }

                        result.ResponseType = InteractiveLoginResult.LoginResponseType.OK;
                        result.Credentials = credentials;
                        result.UserInfo = user;
                        return result;
                    }
                    catch (InvalidCredentialException exp)
                    {
                        credentials = new ApplicationCredentials(false, exp.Message);
                    }
                }

                Trace(string.Format("Sign-in refused for {0}: {1}", userName, credentials.Message));
                result.ResponseType = InteractiveLoginResult.LoginResponseType.INVALID_CREDENTIALS;
                result.LoginErrorMessage = credentials.Message;
                prompt = true;
            }
        }

        /// <summary>
        /// False when saving is off or either value is missing or cannot be decrypted.
        /// </summary>
        private static bool ReadStoredCredentials(out string userName, out string password)
        {
            userName = string.Empty;
            password = string.Empty;

            SynergySettings settings = SynergySettings.Instance;
            if (!settings.GetBooleanValue("Authentication", "bSaveCredentials", false))
            {
                return false;
            }

            string storedName = settings.GetValue("Authentication", "strUsername", string.Empty);
            string storedPassword = settings.GetValue("Authentication", "strPassword", string.Empty);
            userName = (storedName.Length > 0 ? Crypto.Instance.DecryptIniValue(storedName) : null) ?? string.Empty;
            password = (storedPassword.Length > 0 ? Crypto.Instance.DecryptIniValue(storedPassword) : null) ?? string.Empty;

            return userName.Length > 0 && password.Length > 0;
        }

        /// <summary>
        /// Keeps or removes the typed credentials as the user chose. Credentials typed afresh also
        /// restart the offline clock (lastTimeStamp) and clear the expired flag, as the older sign-on did.
        /// </summary>
        private static void StoreCredentials(SynergySettings settings, string userName, string password, bool saveCredentials)
        {
            settings.SetValue("Authentication", "strUsername", saveCredentials ? Crypto.Instance.EncryptIniValue(userName) : null);
            settings.SetValue("Authentication", "strPassword", saveCredentials ? Crypto.Instance.EncryptIniValue(password) : null);
            settings.SetValue("Authentication", "bSaveCredentials", saveCredentials.ToString());
            settings.SetValue("Authentication", "lastTimeStamp", Crypto.Instance.EncryptIniValue(TimeUtil.GetUnixTime().ToString()));
            settings.SetValue("Authentication", "userExpired", "false");
        }

        /// <summary>
        /// WPF needs an STA thread, so the login view runs on its own one; Join waits until it closes.
        /// </summary>
        private static NowLoginViewModel OpenLoginViewOnThread(string userName, string password, string errorMessage, bool saveCredentials)
        {
            NowLoginViewModel loginViewModel = null;

            Thread thread = new Thread(() => loginViewModel = OpenLoginView(userName, password, errorMessage, saveCredentials));
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            thread.Join();

            return loginViewModel;
        }

        private static NowLoginViewModel OpenLoginView(string userName, string password, string errorMessage, bool saveCredentials)
        {
            NowLoginViewModel loginViewModel = new NowLoginViewModel();
            loginViewModel.UserName = userName;
            loginViewModel.Password = password;
            loginViewModel.Error = errorMessage ?? string.Empty;
            loginViewModel.SaveCredentials = saveCredentials;

            NowLoginView loginView = new NowLoginView();
            loginView.DataContext = loginViewModel;

            var dialogBox = new DialogBox();
            loginViewModel.CloseDialogBox = new ComposableCommand(dialogBox.Close);

            FocusManager.SetFocusedElement(loginView, loginView.txtUserName);

            dialogBox.Show(loginView, "GaldaLor Synergy Authentication", Icons.GaldaLorIcon, null, false);
            return loginViewModel;
        }

        private static void Trace(string data)
        {
            Tracing.Instance.Trace(data, "GaldaLor.Synergy.Common.Authenticator", Tracing.TraceLevel.ALL);
        }
    }
}
