/*
 * Packs a Project into a zip archive and reads one back. Zip adds a Manifest.xml with the version
 * and project GUID, a MyPortfolio.xml holding the project, one .scn entry per scenario taken from
 * storage, and the attachment files, then saves only if no attachment file is locked. UnZip checks
 * the manifest version against the running version, matches the project GUID, maps each .scn entry
 * to a scenario in Plugins and leaves the other entries in AttachmentEntries. Both calls dispose
 * the archive in their finally block, so each instance serves one Zip or one UnZip.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using Ionic.Zip;
using System.IO;
using GaldaLor.Synergy.BootStrap;
using System.Collections.ObjectModel;

#endregion

namespace GaldaLor.Synergy.MyPortfolio.Model.Saver.Util
{
    public class ZipUnzip
    {
        #region Fields

        ZipFile zip;

        #endregion

        #region Properties
        
        /// <summary>
        /// Keyed by scenario GUID, with each value being the .scn entry for that scenario; it is
        /// filled during UnZip and created only by the reading constructor.
        /// </summary>
        public Dictionary<string, ZipEntry> Plugins { get; private set; }
        public List<ZipEntry> AttachmentEntries { get; set; }

        #endregion

        #region Constructor
        
        /// <summary>
        /// Used for writing: entries already read from an existing file at fileName are removed, so
        /// the saved archive holds only what Zip adds. A null or empty password leaves the entries
        /// unencrypted.
        /// </summary>
        public ZipUnzip(string fileName, string password)
        {
            zip = new ZipFile(fileName);

            List<ZipEntry> entierList = new List<ZipEntry>();
            zip.Entries.ToList<ZipEntry>().ForEach(entry => entierList.Add(entry));

            zip.RemoveEntries(entierList);

            if (!string.IsNullOrEmpty(password))
            {
                zip.Password = password;
            }
        }


        /// <summary>
        /// Used for reading: opens the existing archive for UnZip or
        /// CheckZipFileIsPasswordProtected.
        /// </summary>
        public ZipUnzip(string fileName)
        {
            zip = ZipFile.Read(fileName);
            Plugins = new Dictionary<string, ZipEntry>();
        }

        #endregion

        #region Zip Methods

        public void Zip(object obj, IStoreNamedFiles storage)
        {
            try
            {
                // When AddToZip returns false (obj is not a Project, or an attachment file is
                // locked), nothing is saved, though the archive is still disposed.
                if(AddToZip(obj, storage))
                {
                    zip.Save();
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                zip.Dispose();
            }
        }
        private bool AddToZip(object obj, IStoreNamedFiles storage)
        {
            if (obj is Project )
            {
                Project project = obj as Project;
                return AddProjectToZip(project, storage);
            }
            return false;
        }

        private bool AddProjectToZip(Project project, IStoreNamedFiles storage)
        {
            // Add Manifest file
            PersistAndAddToZip(CreateManifestObjet(project.GUID), "Manifest.xml");

            // Add the project.
            project.Attachments = new ObservableCollection<Attachment>( project.AttachmentsToExport);
            // Attachments on the caller's project was just overwritten with the export list, so
            // MyPortfolio.xml lists only the exported attachments.
            PersistAndAddToZip(project, "MyPortfolio.xml");

            // Save Scenarios and PluginData
            project.Scenarios.ToList<ScenarioMetadata>().ForEach(scenario => 
            {
                // A scenario with GUID "abc" gives the entry name "abc.scn"; on reading, the name
                // without its extension is matched against scenario GUIDs.
                string name = scenario.GUID + ".scn";

                CheckPluginDataFileForScenarioExistsAndAddToZip(name, storage);
            });

            // This check runs after the manifest, project and scenario entries are added, so a
            // locked file discards all of them by skipping the save.
            Attachment lockedFile = project.AttachmentsToExport.Where(attachment => GaldaLor.Synergy.Common.Utility.Util.IsFileLocked(attachment.FilePath, false)).FirstOrDefault();
            if (lockedFile != null)
                return false;
            // Save Attachments
            project.AttachmentsToExport.ForEach(attachment => AddAttachmentToZip(attachment));

            return true;
        }

        private Manifest CreateManifestObjet(string projectGUID)
        {
            Manifest manifest = new Manifest
            {
                MyPortfolioVersion = "1.0",
                ProductVersion = GetSynergyVersion(),
                ProjectGUID = projectGUID
            };
            return manifest;
        }

        private string GetSynergyVersion()
        {
            return AssemblyUtil.Instance.GetSynergyVersion().ToString();
        }

        private void PersistAndAddToZip(object obj, string fileName)
        {
            byte[] encodedString = Serializer.SerializeObjectToXMLBytes(obj, null);
            // These fixed entry names are what ExtractProjectContents looks up.
            zip.AddEntry(fileName, encodedString);
        }

        private void CheckPluginDataFileForScenarioExistsAndAddToZip(string scenarioFileName, IStoreNamedFiles storage)
        {
            // Takes the first non-backup storage file whose name contains the scenario entry name;
            // if none does, the scenario gets no entry.
            string pluginFile = storage.GetFileNames(false).FirstOrDefault(fileName => fileName.Contains(scenarioFileName));
            if (pluginFile != null)
            {
                byte[] encodedString = Serializer.StreamFileContents(pluginFile);
                zip.AddEntry(scenarioFileName, encodedString);
            }
        }

        private void AddAttachmentToZip(object obj)
        {
            Attachment attachment = obj as Attachment;
            if (attachment != null && File.Exists(attachment.FilePath))
            {
                // Entry names come from FileName, so only the first of several attachments with
                // the same name is stored in the archive.
                if (zip.ContainsEntry(attachment.FileName))
                    return;
                byte[] attachmentFileContents = Serializer.StreamFileContents(attachment.FilePath);
                zip.AddEntry(attachment.FileName, attachmentFileContents);
            }
        }

        #endregion

        #region UnZip Methods

        public bool CheckZipFileIsPasswordProtected()
        {
            // True as soon as any single entry is encrypted; an archive with no entries gives
            // false.
            return zip.Entries.Where(entry => entry.UsesEncryption).FirstOrDefault() != null ? true : false;
        }

        /// <summary>
        /// BadPasswordException is rethrown so the caller can ask for the password again; any other
        /// failure gives null. Only T = Project yields a result.
        /// </summary>
        public object UnZip<T>(string password)
        {
            try
            {
                return ExtractZipFileContents<T>(password);
            }
            catch (BadPasswordException)
            {
                throw;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                zip.Dispose();
            }
        }

        private object ExtractZipFileContents<T>(string password)
        {
            if (typeof(T) == typeof(Project))
            {
                return ExtractProjectContents(password);
            }
            return null;
        }

        

        /// <summary>
        /// Checks run in order, and each failure returns null: the manifest must exist and not be
        /// newer than the running version, MyPortfolio.xml must hold a project with the manifest's
        /// GUID, and every .scn entry must match a scenario. Every other entry counts as an
        /// attachment.
        /// </summary>
        private Project ExtractProjectContents(string password)
        {
            Manifest manifest = null;
            Project project = null;
            bool fileMishandled = false;

            try
            {
                ZipEntry manifestEntry = zip.Entries.Where(entry => entry.FileName == "Manifest.xml").FirstOrDefault();
                if (manifestEntry != null)
                {
                    Stream stream = GetStreamFromZipEntry(manifestEntry, password);
                    manifest = CheckManifestFileDetails(stream);
                }
                if (manifest == null)
                {
                    return null;
                }
             
                ZipEntry myPortfolioEntry = zip.Entries.Where(entry => entry.FileName == "MyPortfolio.xml").FirstOrDefault();
                if (myPortfolioEntry != null)
                {
                    Stream stream = GetStreamFromZipEntry(myPortfolioEntry, password);
                    project = CheckProjectFileDetails(stream, manifest);
                }
                if (project == null)
                {
                    return null;

                }

                IEnumerable<ZipEntry> scenarioEntries = zip.Entries.Where(entry => entry.FileName.EndsWith(".scn"));


                // Every scenario entry is checked before failing, so Plugins can hold the matched
                // ones even when null is returned.
                if (scenarioEntries != null && scenarioEntries.Count() > 0)
                {
                    scenarioEntries.ToList().ForEach(scenarioEntry =>
                    {
                        if (!CheckScenarioPluginFileDetails(scenarioEntry, project, Path.GetFileNameWithoutExtension(scenarioEntry.FileName)))
                            fileMishandled = true;
                    });
                }

                if (fileMishandled)
                    return null;

                IEnumerable<ZipEntry> attachmentEntries = zip.Entries.Where(entry => entry.FileName != "MyPortfolio.xml" &&
                                                                           entry.FileName != "Manifest.xml" && !entry.FileName.EndsWith(".scn", StringComparison.CurrentCultureIgnoreCase));

                AttachmentEntries = attachmentEntries.ToList();
                
            }
            catch (BadPasswordException)
            {
                throw;
            }
            catch (IOException)
            {
                return null;
            }
            catch (Exception)
            {
                return null;
            }

            return project;
        }

        private Stream GetStreamFromZipEntry(ZipEntry entry, string password)
        {
            return entry.OpenReader(password);
        }

        private Manifest CheckManifestFileDetails(Stream stream)
        {
            Manifest manifest = GetPersistedObjectfromZip<Manifest>(stream);
            if (manifest == null)
                return null;
            // Versions are compared field by field: a manifest with "5.2" against a running
            // "5.1.3" is rejected. A malformed or missing ProductVersion throws, which the
            // caller's catch turns into null.
            Version manfieldVersion = new Version(manifest.ProductVersion);
            Version synergyVersion = new Version(GetSynergyVersion());
            if (manfieldVersion > synergyVersion)
                return null;
            return manifest;
        }

        private Project CheckProjectFileDetails(Stream stream, Manifest manifest)
        {
            Project project = GetPersistedObjectfromZip<Project>(stream);
            // string.Equals compares ordinally, so GUIDs that differ only in case do not match.
            if (manifest == null || project == null || !string.Equals(project.GUID, manifest.ProjectGUID))
            {
                return null;
            }
            return project;
        }

        private bool CheckScenarioPluginFileDetails(ZipEntry entry, Project project, string fileName)
        {
            ScenarioMetadata scenario = project.Scenarios.Where(s => fileName == s.GUID).FirstOrDefault();
            if (scenario != null)
            {
                // A second .scn entry for the same GUID makes Add throw, which
                // ExtractProjectContents turns into null.
                Plugins.Add(scenario.GUID, entry);
                return true;
            }
            return false;
        }

        private T GetPersistedObjectfromZip<T>(Stream stream)
        {
            return Serializer.DeserializeObjectFromStream<T>(stream);
        }

        #endregion

    }
}
