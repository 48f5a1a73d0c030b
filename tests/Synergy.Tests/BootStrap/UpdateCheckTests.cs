using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Xml;
using GaldaLor.Synergy.BootStrap;
using SynergyWeb;
using Xunit;

namespace GaldaLor.Synergy.Tests.BootStrap
{
    /// <summary>
    /// The update check's decision, on a version XML that each test writes and the Synergy web
    /// server's stand-in serves. The check's dialogs are WPF, which Mono lacks, so the tests call the
    /// two steps beneath them: reading the XML from the server, and comparing an entry's version.
    /// </summary>
    public class UpdateCheckTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "synergy-web-" + Guid.NewGuid().ToString("N"));
        private readonly SynergyWebServer server;

        public UpdateCheckTests()
        {
            Directory.CreateDirectory(folder);
            server = new SynergyWebServer(folder);
            server.Start();
        }

        public void Dispose()
        {
            server.Dispose();
            Directory.Delete(folder, true);
        }

        /// <summary>Serves the entries, reads them back as the check does, and compares the first: below zero means an update is found.</summary>
        private int Compare(string entry)
        {
            File.WriteAllText(Path.Combine(folder, "Synergy3Version.xml"), "<SynergyVersion>" + entry + "</SynergyVersion>");
            string url = string.Format("http://{0}/Synergy3Version.xml", server.Address);
            var read = typeof(UpdateUtil).GetMethod("GetUpdateInfoXml", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(string) }, null);
            var root = (XmlNode)read.Invoke(UpdateUtil.Instance, new object[] { url });
            var compare = typeof(UpdateUtil).GetMethod("ComparePatchVersion", BindingFlags.NonPublic | BindingFlags.Instance);
            var args = new object[] { root.FirstChild, null, null };
            return (int)compare.Invoke(UpdateUtil.Instance, args);
        }

        private static readonly string CompareFile = "<CompareFile>" + Path.GetFileName(typeof(UpdateUtil).Assembly.Location) + "</CompareFile>";

        [Fact]
        public void NewerVersionIsFoundAndAnOlderOneIsNot()
        {
            Assert.True(Compare("<Patch><Version>99.0.0.0</Version>" + CompareFile + "</Patch>") < 0);
            Assert.True(Compare("<Patch><Version>0.0.0.0</Version>" + CompareFile + "</Patch>") >= 0);
        }

        /// <summary>The program's assemblies carry its version, so an installer of that version is no update and the next one is.</summary>
        [Fact]
        public void InstallerOfTheBuiltVersionIsNoUpdate()
        {
            Version built = AssemblyUtil.Instance.GetAssemblyVersion(typeof(UpdateUtil).Assembly);
            Assert.NotEqual(new Version(0, 0, 0, 0), built);
            Assert.Equal(0, Compare("<Installer><Version>" + built + "</Version>" + CompareFile + "</Installer>"));
            Assert.True(Compare("<Installer><Version>" + new Version(built.Major, built.Minor, built.Build, built.Revision + 1) + "</Version>" + CompareFile + "</Installer>") < 0);
        }

        [Fact]
        public void MissingFileIsAnUpdateOnlyWhenItIsToBeInstalledIfMissing()
        {
            Assert.True(Compare("<Patch><Version>1.0.0.0</Version><CompareFile>NotThere.dll</CompareFile></Patch>") > 0);
            Assert.True(Compare("<Patch><Version>1.0.0.0</Version><CompareFile>NotThere.dll</CompareFile><InstallIfMissing>true</InstallIfMissing></Patch>") < 0);
        }

        [Fact]
        public void NewerVersionIsPassedOverWhileARequiredFileIsMissing()
        {
            Assert.True(Compare("<Patch><Version>99.0.0.0</Version>" + CompareFile + "<Require><RequireFile>NotThere.dll</RequireFile></Require></Patch>") > 0);
        }

        /// <summary>A failed download shows MSG_DOWNLOAD_FAILED as it stands (UpdateUtil formats it with nothing), so it holds no places.</summary>
        [Fact]
        public void DownloadFailedTextHoldsNoPlaces()
        {
            string text = new ResourceManager("GaldaLor.Synergy.BootStrap.Properties.Resources", typeof(UpdateUtil).Assembly).GetString("MSG_DOWNLOAD_FAILED");
            Assert.StartsWith("Unable to download Synergy.", text);
            Assert.DoesNotContain("{", text);
        }
    }
}
