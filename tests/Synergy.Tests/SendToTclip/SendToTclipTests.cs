/*
 * Signs in with stored credentials and pushes objects through SendTo with TclipSendToProvider,
 * against local sign-in and Tclip routes served from a temporary folder. The constructor writes a
 * users file, starts SynergyWebServer, points the web-service endpoints at it and stores encrypted
 * credentials in SynergySettings. Dispose undoes this: it stops the server, puts back the five
 * setting keys the snapshot captured, and deletes the folder. The test then checks version
 * numbering, resource locations and the JSON files written for each push. Settings are a shared
 * singleton, so the class sits in the "SynergySettings" collection, and xUnit does not run those
 * tests in parallel.
 */
using System;
using System.IO;
using GaldaLor.Synergy.BootStrap;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.Common.Model;
using GaldaLor.Synergy.Common.Providers;
using GaldaLor.Synergy.Tests.Common;
using SynergyWeb;
using Xunit;

namespace GaldaLor.Synergy.Tests.SendToTclip
{
    /// <summary>
    /// Send to Tclip as the SendToTclip plug-in does it (stored-credential sign-in, then SendTo with TclipSendToProvider)
    /// against the sign-in and Tclip stand-ins. The plug-in's CreateView itself names MessageBox (WPF) and
    /// a ScenarioModel can't be made under Mono, so a plain object is pushed.
    /// </summary>
    [Collection("SynergySettings")]
    public class SendToTclipTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format gives a unique name, and xUnit builds a new instance for each
        /// fact, so every test gets its own folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "synergy-tclip-" + Guid.NewGuid().ToString("N"));
        private readonly SynergyWebServer server;
        /// <summary>
        /// As a field initializer this runs before the constructor body, so it captures the
        /// settings before the SetValue calls below overwrite them.
        /// </summary>
        private readonly SettingsSnapshot snapshot = new SettingsSnapshot(
            "WebServices/AuthenticationEndpoint", "WebServices/SendToEndpoint", "Authentication/bSaveCredentials",
            "Authentication/strUsername", "Authentication/strPassword");

        public SendToTclipTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "auth"));
            // The login and password here match the values encrypted into the Authentication
            // settings at the end of the constructor.
            File.WriteAllText(Path.Combine(folder, "auth", "users.xml"), "<Users><User login=\"jdoe\" password=\"pw\" /></Users>");
            server = new SynergyWebServer(folder);
            AuthenticationRoutes.Register(server, folder);
            TclipRoutes.Register(server, folder);
            server.Start();
            SynergySettings settings = SynergySettings.Instance;
            // Both endpoints are built from server.Address, so they follow whatever address the
            // started server reports.
            settings.SetValue("WebServices", "AuthenticationEndpoint", string.Format("http://{0}/auth", server.Address));
            settings.SetValue("WebServices", "SendToEndpoint", string.Format("http://{0}/tclip", server.Address));
            // Saved credentials switched on, with the username and password encrypted as ini
            // values, give AuthenticateWithSynergyStoredCredentials something to sign in with.
            settings.SetValue("Authentication", "bSaveCredentials", "True");
            settings.SetValue("Authentication", "strUsername", Crypto.Instance.EncryptIniValue("jdoe"));
            settings.SetValue("Authentication", "strPassword", Crypto.Instance.EncryptIniValue("pw"));
        }

        public void Dispose()
        {
            // The server, which was given the folder, is disposed first. The settings are restored
            // next, and the folder is deleted recursively last.
            server.Dispose();
            snapshot.Restore();
            Directory.Delete(folder, true);
        }

        [Fact]
        public void PushStoresTheModelAndEachNextPushUpdatesTheSameRecord()
        {
            ApplicationCredentials credentials = new Authenticator(new AnodeCredentialProvider()).AuthenticateWithSynergyStoredCredentials();
            Assert.True(credentials.Authenticated);
            var sender = new SendTo(new TclipSendToProvider());

            // A null previous receipt starts a new record at version 1. The body lands in
            // tclip/received/<UUID>/1.json, with properties in the anonymous type's order.
            SendToReceipt first = sender.Push(new { name = "scenario", systems = 1 }, credentials, null);
            Assert.True(first.Posted);
            Assert.Equal(1, first.Version);
            Assert.Equal(string.Format("http://{0}/tclip/d/{1}/1", server.Address, first.UUID), first.SendToResourceLocation);
            Assert.Equal("{\"name\":\"scenario\",\"systems\":1}", File.ReadAllText(Path.Combine(folder, "tclip", "received", first.UUID, "1.json")));

            // Passing the earlier receipt keeps its UUID and raises the version by one, so this
            // push writes 2.json beside 1.json.
            SendToReceipt second = sender.Push(new { name = "scenario", systems = 2 }, credentials, first);
            Assert.Equal(first.UUID, second.UUID);
            Assert.Equal(2, second.Version);
            Assert.Contains("\"systems\":2", File.ReadAllText(Path.Combine(folder, "tclip", "received", first.UUID, "2.json")));

            // Each reply is closed: a third push in one session still gets a connection.
            Assert.Equal(3, sender.Push(new { name = "scenario", systems = 3 }, credentials, second).Version);

            // Credentials built as not authenticated produce a receipt with Posted false.
            Assert.False(sender.Push(new { }, new ApplicationCredentials(false, "signed out"), null).Posted);
        }
    }
}
