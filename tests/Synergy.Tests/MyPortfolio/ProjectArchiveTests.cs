/*
 * Round-trips a project through an .spz archive: ZipUnzip.Zip writes the project and its scenario
 * files, and a reader ZipUnzip built on the same path unpacks it. UnZip returns the project and
 * leaves each scenario entry in Plugins, keyed by scenario GUID, and each other entry in
 * AttachmentEntries, all still encrypted and opened with the same password. A wrong password
 * surfaces as the zip library's BadPasswordException, and an archive holding a scenario the
 * project does not list yields null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.MyPortfolio.Model.Saver;
using GaldaLor.Synergy.MyPortfolio.Model.Saver.Util;
using Ionic.Zip;
using Xunit;

namespace GaldaLor.Synergy.Tests.MyPortfolio
{
    /// <summary>
    /// A project exported to .spz (MyPortfolio.Model.Saver's ZipUnzip) and read back, as MyPortfolio.Interface's export and import do. The
    /// export's locked-attachment check (Common's Util.IsFileLocked) names a WPF MessageBox, which Mono
    /// can't load, so the projects exported here list no attachments; an attachment goes into the
    /// archive as the export's AddAttachmentToZip puts it (its file name, the archive's password).
    /// </summary>
    public class ProjectArchiveTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "spz-" + Guid.NewGuid());
        private readonly IStoreNamedFiles storage;
        /// <summary>
        /// The project and its one scenario are shared by every test; the constructor ties them
        /// together and writes the scenario's bytes.
        /// </summary>
        private readonly Project project = new Project { Name = "Branch" };
        private readonly ScenarioMetadata scenario = new ScenarioMetadata { Name = "Stage 1" };
        private readonly string archive;

        public ProjectArchiveTests()
        {
            storage = new StoresNamedFilesInLocalDirectory(folder, Path.Combine(folder, "backup"));
            archive = Path.Combine(folder, "Branch.spz");
            project.AddScenario(scenario);
            // The exporter reads scenario files from storage by GUID, so these three bytes must
            // come back unchanged from the archive's entry.
            storage.SaveToFile(scenario.GUID + ".scn", new byte[] { 7, 8, 9 }, false);
            // An empty list, rather than none at all, means the export adds no attachments.
            project.AttachmentsToExport = new List<Attachment>();
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void AProjectExportedWithAPasswordComesBackWithItsScenarioAndAttachment()
        {
            new ZipUnzip(archive, "s3cret").Zip(project, storage);
            // Adding the attachment afterwards, under the archive's password, copies what the
            // export does with an attachment.
            using (var zip = ZipFile.Read(archive))
            {
                zip.Password = "s3cret";
                zip.AddEntry("notes.txt", "rack plan");
                zip.Save();
            }

            var reader = new ZipUnzip(archive);
            // The reader is built without a password; it only learns the password when UnZip is
            // called.
            Assert.True(reader.CheckZipFileIsPasswordProtected());
            // UnZip returns object, so the result is cast back to the type asked for.
            var imported = (Project)reader.UnZip<Project>("s3cret");

            Assert.Equal(project.GUID, imported.GUID);
            Assert.Equal("Stage 1", imported.Scenarios.Single().Name);
            // Read after UnZip as MyPortfolio.Interface's AddProjectScenario and AddProjectAttachments read them.
            using (var br = new BinaryReader(reader.Plugins[scenario.GUID].OpenReader("s3cret")))
            {
                Assert.Equal(new byte[] { 7, 8, 9 }, br.ReadBytes((int)br.BaseStream.Length));
            }
            var attachment = reader.AttachmentEntries.Single();
            Assert.Equal("notes.txt", attachment.FileName);
            using (var text = new StreamReader(attachment.OpenReader("s3cret")))
            {
                Assert.Equal("rack plan", text.ReadToEnd());
            }
        }

        [Fact]
        public void AWrongPasswordIsThrownBackSoTheUserCanBeAskedAgain()
        {
            new ZipUnzip(archive, "s3cret").Zip(project, storage);

            // The exception is not caught inside UnZip, which lets the caller ask for the password
            // again.
            Assert.Throws<BadPasswordException>(() => new ZipUnzip(archive).UnZip<Project>("guess"));
        }

        [Fact]
        public void AnArchiveHoldingAScenarioTheProjectDoesNotListIsRefused()
        {
            // A null password writes an archive with no encryption, which the check below
            // confirms.
            new ZipUnzip(archive, null).Zip(project, storage);
            using (var zip = ZipFile.Read(archive))
            {
                // This entry's GUID belongs to no scenario of the project.
                zip.AddEntry(Guid.NewGuid() + ".scn", new byte[] { 1 });
                zip.Save();
            }

            var reader = new ZipUnzip(archive);
            Assert.False(reader.CheckZipFileIsPasswordProtected());
            // Refusal shows as a null result rather than an exception.
            Assert.Null(reader.UnZip<Project>(null));
        }
    }
}
