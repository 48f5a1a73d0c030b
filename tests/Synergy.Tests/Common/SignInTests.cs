/*
 * Signs in against a local SynergyWebServer whose auth routes serve a one-user list written to a
 * temporary folder. Each test points WebServices/AuthenticationEndpoint at that server and stores
 * encrypted credentials in the shared SynergySettings. Dispose stops the server, puts back the six
 * settings the snapshot recorded, and deletes the folder. The snapshot is a field initializer, so
 * it records the settings before the constructor body runs and before any test changes them.
 */
using System;
using System.IO;
using GaldaLor.Synergy.BootStrap;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Common.Model;
using GaldaLor.Synergy.Common.Providers;
using SynergyWeb;
using Xunit;

namespace GaldaLor.Synergy.Tests.Common
{
    /// <summary>
    /// Sign-in with the credentials saved in SynergySettings, through AnodeCredentialProvider against
    /// the sign-in stand-in (users listed in auth/users.xml), pointed at by WebServices/AuthenticationEndpoint.
    /// Only paths without the login view run here: WPF is not available under Mono.
    /// </summary>
    [Collection("SynergySettings")]
    public class SignInTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "synergy-auth-" + Guid.NewGuid().ToString("N"));
        private readonly SynergyWebServer server;
        private readonly SettingsSnapshot snapshot = new SettingsSnapshot(
            "WebServices/AuthenticationEndpoint", "Authentication/bSaveCredentials", "Authentication/strUsername",
            "Authentication/strPassword", "Authentication/lastTimeStamp", "Authentication/userExpired");

        public SignInTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "auth"));
            // The password is escaped as &amp; in the XML, so the password the server holds
            // contains a literal ampersand, the same string the successful stores use. The Att
            // entries supply the login and full name that the startup test reads back.
            File.WriteAllText(Path.Combine(folder, "auth", "users.xml"),
                "<Users><User login=\"jdoe\" password=\"s3cret&amp;more\">" +
                "<Att name=\"login\">jdoe</Att><Att name=\"full_name\">Jane Doe</Att><Att name=\"type\">Partner</Att>" +
                "</User></Users>");
            server = new SynergyWebServer(folder);
            // Routes are registered before Start, so the server answers under /auth from the first
            // request.
            AuthenticationRoutes.Register(server, folder);
            server.Start();
        }

        public void Dispose()
        {
            server.Dispose();
            snapshot.Restore();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Writes the settings that stored-credential sign-in reads: the endpoint, the save flag,
        /// and the user name and password, each encrypted with Crypto.Instance.EncryptIniValue.
        /// </summary>
        private void StoreCredentials(string endpoint, string userName, string password)
        {
            SynergySettings settings = SynergySettings.Instance;
            settings.SetValue("WebServices", "AuthenticationEndpoint", endpoint);
            settings.SetValue("Authentication", "bSaveCredentials", "True");
            settings.SetValue("Authentication", "strUsername", Crypto.Instance.EncryptIniValue(userName));
            settings.SetValue("Authentication", "strPassword", Crypto.Instance.EncryptIniValue(password));
        }

        [Fact]
        public void StoredCredentialsAreRefusedUnlessTheServiceKnowsThem()
        {
            string endpoint = string.Format("http://{0}/auth", server.Address);
            var authenticator = new Authenticator(new AnodeCredentialProvider());

            // A wrong password comes back refused with the service's message, which shows the
            // request reached the server and was not rejected locally.
            StoreCredentials(endpoint, "jdoe", "wrong");
            ApplicationCredentials refused = authenticator.AuthenticateWithSynergyStoredCredentials();
            Assert.False(refused.Authenticated);
            Assert.Equal("The user name or password is incorrect.", refused.Message);

            StoreCredentials(endpoint, "jdoe", "s3cret&more");
            ApplicationCredentials accepted = authenticator.AuthenticateWithSynergyStoredCredentials();
            Assert.True(accepted.Authenticated);
            Assert.True(accepted.HasNotExpiredYet);

            // With bSaveCredentials set to "False", the stored user name and password are not
            // used, even though they are still present and correct.
            SynergySettings.Instance.SetValue("Authentication", "bSaveCredentials", "False");
            Assert.False(authenticator.AuthenticateWithSynergyStoredCredentials().Authenticated);
        }

        [Fact]
        public void StartupSignInFetchesTheUserAndCachesIt()
        {
            StoreCredentials(string.Format("http://{0}/auth", server.Address), "jdoe", "s3cret&more");
            SynergyUserCredentials credentials = SynergyUserCredentials.Instance;

            // Runs the startup sign-in in one call. Afterwards the credentials, user details,
            // entitlements and user cache are all filled from that single successful sign-in, and
            // the result is reported as LoginWindowSuccess.
            credentials.RefreshCredentialsAndUserDetailsWithInteractivePrompt();

            Assert.Equal(InteractiveLoginResult.LoginResponseType.LoginWindowSuccess, credentials.LastAuthCondition);
            Assert.True(credentials.Credentials.Authenticated);
            Assert.Equal("Jane Doe", credentials.UserInfo.FullName);
            Assert.True(credentials.Entitlements.IsEntitlemntValid("synergy_base"));
            Assert.Equal("jdoe", credentials.UserCache.GetUserFromCache().Login);
        }

        [Fact]
        public void UnreachableServiceEndsWithoutPromptSoTheCacheIsUsed()
        {
            // Port 1 on the loopback address normally has no listener, so the connection fails and
            // the result is NOT_REACHABLE rather than a login prompt.
            StoreCredentials("http://127.0.0.1:1/auth", "jdoe", "s3cret&more");
            var result = new Authenticator(new AnodeCredentialProvider()).AuthenticateAndFetchUserInformationInteractive();
            Assert.Equal(InteractiveLoginResult.LoginResponseType.NOT_REACHABLE, result.ResponseType);
        }
    }
}
