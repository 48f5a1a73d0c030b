/*
 * Keeps string settings in an XML document with a Settings root, one child element per section and
 * one grandchild per key, stored in a file under the user's application-data folder. The
 * constructor works out the data and license directories, creates them, then loads the file,
 * falling back to an empty Settings root when the file is missing, unparsable or has another root.
 * Typed getters parse stored text and fall back to a caller default. Setters create sections and
 * keys on demand and write the whole file after each change when AutoSave is on, otherwise only
 * when Save is called.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Reflection;
using GaldaLor.Synergy.BootStrap;

namespace GaldaLor.Synergy.Common
{
    public class SettingsFile
    {
        /// <summary>
        /// FileName has to be assigned before Initialize, because loading builds the settings path
        /// from DataDirectory and FileName.
        /// </summary>
        public SettingsFile(string fileName, bool autoSave)
        {
            // Initialize.
            FileName = fileName;
            AutoSave = autoSave;
            Initialize();
        }

        #region Public Properties

        public string FileName { get; set; }
        public bool AutoSave { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the element names directly under the Settings root, i.e. the section names, e.g.
        /// ["WebServices"].
        /// </summary>
        public List<string> GetSectionKeys(string sectionKey)
        {
            List<string> list = new List<string>();
            foreach (XmlNode node in SettingsRootNode.ChildNodes)
            {
                list.Add(node.Name);
            }
            return list;
        }

        /// <summary>
        /// Section and key are passed to SelectSingleNode as XPath, so they are expected to be
        /// plain element names. A missing section or key returns defaultValue, while a key that
        /// exists with empty text returns an empty string, not the default.
        /// </summary>
        public string GetValue(string section, string key, string defaultValue = null)
        {
            string value = defaultValue;
            XmlNode sectionNode = GetSectionNode(section);
            if (sectionNode != null)
            {
                XmlNode valueNode = sectionNode.SelectSingleNode(key);
                if (valueNode != null)
                {
                    value = valueNode.InnerText;
                }
            }
            return (value);
        }

        public int GetIntValue(string section, string key, int defaultValue)
        {
            string sInt = GetValue(section, key, null);
            // Convert string to integer.
            int nInt = defaultValue;
            if (sInt != null)
            {
                // A failed TryParse sets nInt to 0, so the default is restored here; text such as
                // "12a" or a number beyond Int32 range therefore yields defaultValue.
                if (!int.TryParse(sInt, out nInt))
                {
                    nInt = defaultValue;
                }
            }
            return (nInt);
        }

        public bool GetBooleanValue(string section, string key, bool defaultValue)
        {
            string value = GetValue(section, key, null);
            bool result = defaultValue;
            if (value != null)
            {
                // Matching ignores case: "Yes", "TRUE" or "1" give true, "No" or "0" give false,
                // and any other text such as "maybe" keeps defaultValue.
                if (StringComparer.InvariantCultureIgnoreCase.Compare(value, "true") == 0 ||
                   StringComparer.InvariantCultureIgnoreCase.Compare(value, "yes") == 0 ||
                   StringComparer.InvariantCultureIgnoreCase.Compare(value, "1") == 0)
                {
                    result = true;
                }
                else if (StringComparer.InvariantCultureIgnoreCase.Compare(value, "false") == 0 ||
                         StringComparer.InvariantCultureIgnoreCase.Compare(value, "no") == 0 ||
                         StringComparer.InvariantCultureIgnoreCase.Compare(value, "0") == 0)
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns true whenever text is written, even if it equals the old value. A null value
        /// deletes the key, creating it first if absent, and returns false while leaving the
        /// section element in place; AutoSave saves in both cases.
        /// </summary>
        public bool SetValue(string section, string key, string value)
        {
            // To be returned.
            bool changed = false;

            // Get existing section node (if it exists).
            XmlNode sectionNode = GetSectionNode(section);
            if (sectionNode == null)
            {
                // Doesn't exist, create section node and add it to the root node.
                sectionNode = xmlSettings.CreateElement(section);
                SettingsRootNode.AppendChild(sectionNode);
            }

            // Get existing value node (if it exists).
            XmlNode valueNode = sectionNode.SelectSingleNode(key);
            if (valueNode == null)
            {
                // Doesn't exist, create value node and add it to the section node.
                valueNode = xmlSettings.CreateElement(key);
                sectionNode.AppendChild(valueNode);
            }

            // Set value (delete when null).
            if (value == null)
            {
                // Value is null, remove it from the section node.
                sectionNode.RemoveChild(valueNode);
            }
            else
            {
                // Assign value to value node.
                valueNode.InnerText = value;
                changed = true;
            }

            // Auto save?
            if (AutoSave)
            {
                Save();
            }

            return (changed);
        }

        public bool SetIntValue(string section, string key, int value)
        {
            return (SetValue(section, key, value.ToString()));
        }

        public bool SetBooleanValue(string section, string key, bool value)
        {
            // Writes "True" or "False", which GetBooleanValue reads back because its comparison
            // ignores case.
            return (SetValue(section, key, value ? "True" : "False"));
        }

        /// <summary>
        /// Overwrites the whole file at DataDirectory plus FileName as UTF-8 with four-space
        /// indentation, CRLF line breaks and no XML declaration.
        /// </summary>
        public void Save()
        {
            // Settings for XML writer.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = System.Text.Encoding.UTF8;
            settings.Indent = true;
            settings.IndentChars = "    ";
            settings.NewLineHandling = NewLineHandling.Replace;
            settings.NewLineChars = "\r\n";
            settings.OmitXmlDeclaration = true;

            // Create XML writer.
            using (XmlWriter xmlWriter = XmlWriter.Create(SettingsXmlFileName, settings))
            {
                // Write XML file.
                xmlSettings.Save(xmlWriter);

                // Close XML writer.
                xmlWriter.Close();
            }
        }

        #endregion

        #region Private Properties

        private string SettingsXmlFileName
        {
            get { return (System.IO.Path.Combine(DataDirectory, FileName)); }
        }

        private string DataRootDirectory
        {
            get { return (synergyDataRootDirectory); }
        }

        /// <summary>
        /// Returns the same path as DataDirectory.
        /// </summary>
        public string OldDataDirectory
        {
            get { return (DataDirectory); }
        }

        public string DataDirectory
        {
            get { return (synergyDataDirectory); }
        }

        public string LicenseDirectory
        {
            get { return (synergyLicenseDirectory); }
        }

        private XmlNode SettingsRootNode
        {
            // Usable only after LoadOrCreateSettingsXmlFile has assigned xmlSettings; yields null
            // when the document root is not named Settings, and every read and write goes through
            // it.
            get { return (xmlSettings.SelectSingleNode(string.Format("/{0}", "Settings"))); }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The order matters: the directory paths must be known before they can be created, and the
        /// data directory must exist before the settings file is read or later saved.
        /// </summary>
        private void Initialize()
        {
            // Get existing data directories.
            DetermineDataDirectories();

            // Create data directories if they don't exist.
            CreateDataDirectoriesIfTheyDontExist();

            // Load or create XML settings file.
            LoadOrCreateSettingsXmlFile();
        }

        private XmlNode GetSectionNode(string section)
        {
            return (SettingsRootNode.SelectSingleNode(section));
        }

        /// <summary>
        /// The company part comes from the entry assembly's company attribute;
        /// DirectoryInfo.FullName turns the combined path into an absolute one before the two
        /// subfolders are added.
        /// </summary>
        private void DetermineDataDirectories()
        {
            // Get assembly.
            Assembly assemblyApp = Assembly.GetEntryAssembly();

            // Get company name.
            string company = AssemblyUtil.Instance.GetAssemblyCompany(assemblyApp);

            // Get product name
            string product = "GaldaLor Synergy";

            // Create path appdata\<company>.
            string dataDir = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), company, product);
     
            // Get complete data dir.
            DirectoryInfo diDataDir = new DirectoryInfo(dataDir);;

            // Save data directory names.
            synergyDataRootDirectory = diDataDir.FullName;

            // Settings files go in "data" and licenses in "licenses", both under
            // ApplicationData\{company}\GaldaLor Synergy.
            synergyDataDirectory = Path.Combine(synergyDataRootDirectory, "data");
            synergyLicenseDirectory = Path.Combine(synergyDataRootDirectory, "licenses");
        }

        private void CreateDataDirectoriesIfTheyDontExist()
        {
            // Check if data directory exists.
            if (!Directory.Exists(DataDirectory))
            {
                // Create data directory.
                Directory.CreateDirectory(DataDirectory);
            }


            // Check if license directory exists.
            if (!Directory.Exists(LicenseDirectory))
            {
                // Create license directory.
                Directory.CreateDirectory(LicenseDirectory);
            }
        }

        private void LoadOrCreateSettingsXmlFile()
        {
            // Create XmlDocument.
            xmlSettings = new XmlDocument();
            // With no resolver the document does not fetch external resources, such as DTDs,
            // referenced by the file.
            xmlSettings.XmlResolver = null;

            if (File.Exists(SettingsXmlFileName))
            {
                // A file that fails to parse is cleared only in memory; the broken file stays on
                // disk until the next Save overwrites it.
                try
                {
                    // Load settings from XML file.
                    xmlSettings.Load(SettingsXmlFileName);
                }
                catch
                {
                    // Delete all settings if settings.xml is invalid/broken.
                    xmlSettings.RemoveAll();
                }
            }

            // Check for the root node.
            XmlNode node = SettingsRootNode;
            // Also covers a file that loaded but whose root is not Settings: LoadXml replaces the
            // whole document with an empty Settings root, discarding what was loaded.
            if (node == null)
            {
                // Populate the XmlDocument using String.
                string xml = string.Format("<{0} />", "Settings");
                xmlSettings.LoadXml(xml);
            }
        }

        #endregion

        #region Private Members

        // XML document.
        private XmlDocument xmlSettings;
        /// <summary>
        /// These start empty and are filled once by DetermineDataDirectories during construction.
        /// </summary>
        private string synergyDataRootDirectory = string.Empty;
        private string synergyDataDirectory = string.Empty;
        private string synergyLicenseDirectory = string.Empty;

        #endregion
    }
}
