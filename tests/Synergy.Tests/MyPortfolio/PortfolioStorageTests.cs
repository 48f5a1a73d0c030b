/*
 * Checks the on-disk side of project and scenario storage: the project index, scenario files and
 * their backups, and XML files rewritten in place. Every test works in its own temporary folder
 * with a backup subfolder, and the boolean passed to SaveToFile picks which of the two a file
 * lands in. A fresh PersistsProjectsToLocalDisk over the same storage stands for a restart,
 * because it can only see what the previous one wrote. Dispose removes the whole folder
 * afterwards.
 */
using System;
using System.IO;
using System.Linq;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.MyPortfolio.Model.Saver;
using GaldaLor.Synergy.MyPortfolio.Model.Saver.Util;
using Xunit;

namespace GaldaLor.Synergy.Tests.MyPortfolio
{
    /// <summary>
    /// MyPortfolio.Model.Saver's project index and scenario backups on disk. Scenario loading and saving builds a
    /// ScenarioModel, a model object Mono can't create (no WindowsBase weak event managers), so only
    /// the file-level rules run here.
    /// </summary>
    public class PortfolioStorageTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance gives each test its own folder, since xUnit builds a fresh class
        /// instance for every test.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "portfolio-" + Guid.NewGuid());
        private readonly IStoreNamedFiles storage;

        public PortfolioStorageTests()
        {
            // The second path is where files saved with the backup flag set to true go, as the
            // path built in the backup test shows.
            storage = new StoresNamedFilesInLocalDirectory(folder, Path.Combine(folder, "backup"));
        }

        public void Dispose()
        {
            // The recursive delete also removes the backup subfolder and any index or scenario
            // files the test left behind.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ProjectsAddedAreListedAgainAfterARestart()
        {
            var project = new Project { Name = "Head office" };
            var scenario = new ScenarioMetadata { Name = "Two sites" };
            project.AddScenario(scenario);
            // Add writes the project into the index on disk, so the second persister below can
            // list it.
            new PersistsProjectsToLocalDisk(storage).Add(project);

            // Single also checks that exactly one project was read back from the index.
            var reloaded = new PersistsProjectsToLocalDisk(storage).Projects.Single();

            Assert.Equal(project.GUID, reloaded.GUID);
            Assert.Equal("Head office", reloaded.Name);
            Assert.Equal(scenario.GUID, reloaded.Scenarios.Single().GUID);
        }

        [Fact]
        public void RemovingAProjectDeletesItsScenarioFilesAndBackupsOnly()
        {
            var project = new Project { Name = "Old" };
            var scenario = new ScenarioMetadata();
            project.AddScenario(scenario);
            var persister = new PersistsProjectsToLocalDisk(storage);
            persister.Add(project);
            // The scenario's file and its backup are named after its GUID, which is how Remove
            // finds them; the file under another GUID must survive.
            storage.SaveToFile(scenario.GUID + ".scn", new byte[] { 1 }, false);
            storage.SaveToFile(scenario.GUID + ".scn.20240101.120000.scb", new byte[] { 1 }, true);
            string other = Guid.NewGuid() + ".scn";
            storage.SaveToFile(other, new byte[] { 1 }, false);

            persister.Remove(project);

            Assert.Empty(new PersistsProjectsToLocalDisk(storage).Projects);
            // Only the .scn names are compared, because the index file also sits in the main
            // folder.
            Assert.Equal(new[] { other }, storage.GetFileNames(false).Select(Path.GetFileName).Where(f => f.EndsWith(".scn")));
            Assert.Empty(storage.GetFileNames(true));
        }

        [Fact]
        public void AnUnreadableIndexIsReportedByName()
        {
            // These two bytes do not form an index the persister can read.
            storage.SaveToFile("MyPortfolio.xml", new byte[] { 60, 120 }, false);

            // The persister fails when its projects are read, and the exception names the index
            // file so the user knows which file is broken.
            var error = Assert.Throws<ApplicationException>(() => new PersistsProjectsToLocalDisk(storage).Projects.Count);
            Assert.Contains("MyPortfolio.xml", error.Message);
        }

        [Fact]
        public void TheOldestBackupIsNamedOnlyOnceMoreThanFiveExist()
        {
            var id = Guid.NewGuid();
            var scenarios = new PersistsScenariosToLocalDisk(storage) { IsBackup = true };
            string oldest = null;
            for (int i = 0; i < 6; i++)
            {
                // All six backups carry the same GUID, so they count as backups of one scenario.
                string name = string.Format("{0}.scn.20240101.12000{1}.scb", id, i);
                storage.SaveToFile(name, new byte[] { 1 }, true);
                string path = Path.Combine(folder, "backup", name);
                // Write times fall as i rises, ten minutes past a fixed day for the first file
                // down to five for the sixth, so the last file written is the oldest.
                File.SetLastWriteTime(path, new DateTime(2024, 1, 1).AddMinutes(10 - i));
                oldest = path;
                if (i == 4)
                {
                    // With five backups on disk no oldest backup is named yet; an empty string,
                    // not null, means none.
                    Assert.Equal(string.Empty, scenarios.GetOldestBackupFile(id));
                }
            }

            Assert.Equal(oldest, scenarios.GetOldestBackupFile(id));
        }

        [Fact]
        public void AShorterDocumentWrittenOverAFileReadsBackWhole()
        {
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "manifest.xml");
            Serializer.SerializeObjectToXMLFile(new Manifest { MyPortfolioVersion = "1.0", ProductVersion = "3.2.1.0", ProjectGUID = Guid.NewGuid().ToString() }, file, null);

            // The second manifest has a much shorter GUID, so its document is shorter than the
            // file it overwrites.
            Serializer.SerializeObjectToXMLFile(new Manifest { MyPortfolioVersion = "1.0", ProductVersion = "3.2.1.0", ProjectGUID = "short" }, file, null);

            // The read only succeeds if the second write replaced the whole file and left none of
            // the longer first document behind.
            Assert.Equal("short", Serializer.DeserializeObjectFromXmlFile<Manifest>(file).ProjectGUID);
        }
    }
}
