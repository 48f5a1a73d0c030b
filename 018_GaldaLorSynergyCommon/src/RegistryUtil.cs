using System;
using System.IO;
using Microsoft.Win32;
using System.Windows;
using GaldaLor.Synergy.BootStrap;

namespace GaldaLor.Synergy.Common
{
    public class RegistryUtil
    {
        public static void CheckAndSetFileAssociations()
        {
            // Both extensions are checked, and the fix below runs if either is missing or differs.
            if (!CheckZipFileAssociations() || !CheckToolsShareFileAssociations())
            {
                //Show a dialog stating that we're about to fix the registry now
                string message = "The registry settings that allow Synergy to automatically open Exported Project data have been modified or are missing."
                                 + "{0}{0}Click OK to fix the registry settings.";
                 
                // Shown before any registry write, so the user is told before keys are changed.
                MessageBox.Show(String.Format(message, Environment.NewLine),
                                "File associations are missing/modified...",
                                MessageBoxButton.OK, MessageBoxImage.Asterisk);

                //Yup, fix it
                bool fileSuccess = SetZipFileAssociations();
                // Both setters run even if the first fails, so one failure does not block the
                // other association.
                bool fileSuccess2 = SetToolsShareFileAssociations();

                // Writing under HKEY_CLASSES_ROOT can fail without elevation; the elevated helper
                // is launched as a second attempt.
                if (!fileSuccess || !fileSuccess2)
                {
                    //First, build a path to SynergyRegisterExtensions which also should have been installed
                    string path = Path.Combine(AssemblyUtil.Instance.GetApplicationDirectory(), "SynergyRegisterExtensions.exe");

                    //Run it as an admin
                    BootCommon.Instance.RunAsAdmin(path);
                }
            }
        }

        public static bool CheckZipFileAssociations()
        {
            return CheckFileAssociations(".spz",
                                         "GaldaLor.Synergy.Project.Zip",
                                         "application/x-synergy-project-zip",
                                         "GaldaLor Synergy Project Zip",
                                         "GaldaLorSynergyProject.ico");
        }

        public static bool CheckToolsShareFileAssociations()
        {
            return CheckFileAssociations(".tclip",
                                         "GaldaLor.Synergy.Tools.Shared.Model",
                                         "application/x-synergy-shared-model",
                                         "GaldaLor Synergy Tools Shared Model",
                                         "GaldaLorSynergyProject.ico");
        }

        /// <summary>
        /// Returns false at the first mismatch; all values must match exactly, including the full
        /// icon path and open command, so moving the install directory makes this fail.
        /// </summary>
        public static bool CheckFileAssociations(string dataExtension, string dataType, string mimeType, string dataDescription, string iconFile)
        {
            //Get the base key in the registry
            RegistryKey rootKey = Registry.ClassesRoot;
            RegistryKey dataExtentionKey = null, dataTypeKey = null, iconKey = null, shellKey = null, openKey = null, commandKey = null, mimeTypeKey = null;

            try
            {
            //First, determine if our extension exists
            dataExtentionKey = rootKey.OpenSubKey(dataExtension);

            //It doesn't exist, so we're outta here
            if (dataExtentionKey == null) return false;

            // Default value is attached to afssTypeID.
            object typeValue = dataExtentionKey.GetValue(string.Empty, string.Empty);

            //Should be synergy data type
            string value = typeValue as string;
            // A missing default value reads back as the empty-string default and therefore never
            // matches.
            if (value != dataType) return false;

            //Check the mime type
            object mimeTypeSetting = dataExtentionKey.GetValue("Content Type");
            string mimeValue = mimeTypeSetting as string;
            if (mimeValue != mimeType) return false;

            //Now, open the key that contains the rest of the registry settings - our
            //dataTypeID
            dataTypeKey = rootKey.OpenSubKey(dataType);
            if (dataTypeKey == null) return false;

            //"Description" value
            object descrValue = dataTypeKey.GetValue(string.Empty, string.Empty);

            //Should be our description
            string typeDescr = descrValue as string;
            if (typeDescr != dataDescription) return false;

            //Since that key is valid, now open the default icon key
            iconKey = dataTypeKey.OpenSubKey("DefaultIcon");
            if (iconKey == null) return false;

            //Should be our icon filename
            object iconValue = iconKey.GetValue(string.Empty, string.Empty);
            string iconFilename = iconValue as string;

                // We need to include the path to the icon in the default case
            string iconFileToCheck = GetFullFilePath(iconFile);

            // The stored icon path must equal the application directory joined with the icon name.
            if (iconFilename != iconFileToCheck) return false;

            //Default icon exists
            //Now open the "shell" key
            shellKey = dataTypeKey.OpenSubKey("shell");
            if (shellKey == null) return false;

            //Now open the "open" key
            openKey = shellKey.OpenSubKey("open");
            if (openKey == null) return false;

            //Command value for open key should be "&Open"
            object dfltVal = openKey.GetValue(string.Empty);
            string dfltText = dfltVal as string;
            if (dfltText != "&Open") return false;

            // Open the command key
            commandKey = openKey.OpenSubKey("command");
            if (commandKey == null) return false;

            // Check the command value to be sure it's right
            object command = commandKey.GetValue(string.Empty, string.Empty);
            string commandText = command as string;

            // Here we need to parse the command string (which includes the full path to synergy) and see
            // if the path is still valid (it might have moved)
            string commandToCheck = GetOpenSynergyProjectCommandLine();

            // Compared as the exact quoted string from GetOpenSynergyProjectCommandLine, so any
            // change in quoting or path makes the check fail.
            if (commandText != commandToCheck) return false;

            // Now check to set the right MIME type/Extension association
            string simpleMimeTypeKey = "MIME\\Database\\Content Type\\" + mimeType;
            // The MIME database entry must point back to this extension for the content-type
            // mapping to be complete.
            mimeTypeKey = rootKey.OpenSubKey(simpleMimeTypeKey);
            if (mimeTypeKey == null) return false;

            object simpleMimeTypeObj = mimeTypeKey.GetValue("Extension");
            string simpleMimeType = simpleMimeTypeObj as string;
            if (simpleMimeType != dataExtension) return false;

            //All looks good
            return true;
            }
            finally
            {
                CloseKeys(mimeTypeKey, commandKey, openKey, shellKey, iconKey, dataTypeKey, dataExtentionKey);
            }
        }

        /// <summary>
        /// Both associations are attempted before the result is decided, so a first failure does
        /// not skip the second.
        /// </summary>
        public static bool SetFileAssociations()
        {
            bool success = SetZipFileAssociations();
            bool success2 = SetToolsShareFileAssociations();

            if (!success) return false;

            return success2;
        }
        
        private static bool SetZipFileAssociations()
        {
            return SetFileAssociations(".spz",
                                       "GaldaLor.Synergy.Project.Zip",
                                       "application/x-synergy-project-zip",
                                       "GaldaLor Synergy Project Zip",
                                       "GaldaLorSynergyProject.ico");
        }

        private static bool SetToolsShareFileAssociations()
        {
            return SetFileAssociations(".tclip",
                                       "GaldaLor.Synergy.Tools.Shared.Model",
                                       "application/x-synergy-shared-model",
                                       "GaldaLor Synergy Tools Shared Model",
                                       "GaldaLorSynergyProject.ico");
        }

        /// <summary>
        /// Each value is written only when it differs from the expected one, so running this on a
        /// correct registry changes nothing. Any exception, such as access denied, makes it return
        /// false.
        /// </summary>
        private static bool SetFileAssociations(string dataExtension, string dataType, string mimeType, string dataDescription, string iconFile)
        {
            bool result = false;
            RegistryKey dataExtentionKey = null, dataTypeKey = null, iconKey = null, shellKey = null, openKey = null, commandKey = null, mimeTypeKey = null;

            try
            {
                //Get the base key in the registry
                RegistryKey rootKey = Registry.ClassesRoot;

                //First, determine if our extension exists
                dataExtentionKey = OpenOrCreateRegistryKey(rootKey, dataExtension, true, true);

                //Failed to open the key, so something's wrong
                if (dataExtentionKey == null) return false;

                // Default value is attached to afssTypeID.
                object typeValue = dataExtentionKey.GetValue(string.Empty, string.Empty);
                object mimeTypeValue = dataExtentionKey.GetValue("Content Type", string.Empty);

                //Should be synergy data type
                string typeValueAsString = typeValue as string;
                string mimeTypeValueAsString = mimeTypeValue as string;

                if (typeValueAsString != dataType)
                {
                    dataExtentionKey.SetValue(string.Empty, dataType);
                }

                if (mimeTypeValueAsString != mimeType)
                {
                    dataExtentionKey.SetValue("Content Type", mimeType);
                }

                //Now, open the key that contains the rest of the registry settings - our
                //dataTypeID.  If the key doesn't exist, make it
                dataTypeKey = OpenOrCreateRegistryKey(rootKey, dataType, true, true);

                //Failed to open the key, so something's wrong
                if (dataTypeKey == null) return false;

                //"Description" value
                object descrValue = dataTypeKey.GetValue(string.Empty, string.Empty);
                
                //Should be our description
                string typeDescr = descrValue as string;
                if (typeDescr != dataDescription) dataTypeKey.SetValue(string.Empty, dataDescription);

                //Since that key is valid, now open the default icon key.  If the key doesn't exist, make it
                iconKey = OpenOrCreateRegistryKey(dataTypeKey, "DefaultIcon", true, true);

                //Failed to open the key, so something's wrong
                if (iconKey == null) return false;

                //Should be our icon filename
                object iconValue = iconKey.GetValue(string.Empty);
              
                string iconFilename = iconValue as string;
                
                    // We need to include the path to the icon in the default case
                string iconFileToWrite = GetFullFilePath(iconFile);
                
                if (iconFilename != iconFileToWrite) iconKey.SetValue(string.Empty, iconFileToWrite);

                //Default icon exists
                //Now open the "shell" key
                shellKey = OpenOrCreateRegistryKey(dataTypeKey, "shell", true, true);
                
                //Failed to open the key, so something's wrong
                if (shellKey == null) return false;

                //Now open the "open" key
                openKey = OpenOrCreateRegistryKey(shellKey, "open", true, true);

                //Failed to open the key, so something's wrong
                if (openKey == null) return false;

                //Command value for open key should be "&Open"
                object dfltVal = openKey.GetValue(string.Empty);
                
                string dfltText = dfltVal as string;
                
                if (dfltText != "&Open") openKey.SetValue(string.Empty, "&Open");

                //Open the command key
                commandKey = OpenOrCreateRegistryKey(openKey, "command", true, true);

                //Failed to open the key, so something's wrong
                if (commandKey == null) return false;

                //Check the command value to be sure it's right
                object command = commandKey.GetValue(string.Empty, string.Empty);
                
                string commandText = command as string;
                
                // Here we need to parse the command string (which includes the full path to synergy) and see
                // if the path is still valid (it might have moved)
                string commandToCheck = GetOpenSynergyProjectCommandLine();
                if (commandText != commandToCheck)
                {
                    commandKey.SetValue(string.Empty, commandToCheck);
                }

                // Now check to set the right MIME type/Extension association
                string simpleMimeTypeKey = "MIME\\Database\\Content Type\\" + mimeType;
                // Opened writable because its Extension value may be rewritten below.
                mimeTypeKey = rootKey.OpenSubKey(simpleMimeTypeKey, true);
               
                //If the key doesn't exist, we have an invalid reg but we can still fail gracefully
                if (mimeTypeKey == null)
                {
                    // A missing MIME key is created rather than treated as failure.
                    mimeTypeKey = rootKey.CreateSubKey(simpleMimeTypeKey, RegistryKeyPermissionCheck.ReadWriteSubTree);
                }

                object simpleMimeTypeObj = mimeTypeKey.GetValue("Extension", string.Empty);
                string simpleMimeType = simpleMimeTypeObj as string;
                if (simpleMimeType != dataExtension) mimeTypeKey.SetValue("Extension", dataExtension);

                //Flag successful
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }
            finally
            {
                CloseKeys(mimeTypeKey, commandKey, openKey, shellKey, iconKey, dataTypeKey, dataExtentionKey);
            }

            return result;
        }

        private static void CloseKeys(params RegistryKey[] keys)
        {
            foreach (RegistryKey key in keys)
            {
                if (key != null) key.Close();
            }
        }

        private static string GetFullFilePath(string filename)
        {
            return Path.Combine(AssemblyUtil.Instance.GetApplicationDirectory(), filename);
        }

        /// <summary>
        /// Command line used by the shell to open a project file with the application.
        /// </summary>
        private static string GetOpenSynergyProjectCommandLine()
        {
            // Both the executable path and "%1" are quoted so that paths containing spaces reach
            // the application as one argument.
            return string.Format("\"{0}\" \"%1\"", Path.Combine(AssemblyUtil.Instance.GetApplicationDirectory(), "GaldaLor.Synergy.exe"));
        }
        
        /// <summary>
        /// Open or create a previously non-existent registry key.
        /// </summary>
        /// <param name="parent">Parent key.</param>
        /// <param name="keyName">Name of key to open.</param>
        /// <param name="writeable">Is Key writeable.</param>
        /// <param name="createIfMissing">If key does not exist, create it.</param>
        private static RegistryKey OpenOrCreateRegistryKey(RegistryKey parent, string keyName, bool writeable = false, bool createIfMissing = false)
        {
            RegistryKey key = null;

            if (parent != null && keyName != null)
            {
                key = parent.OpenSubKey(keyName, writeable);

                if (key == null)
                {
                    if (createIfMissing)
                    {
                        // Writable keys are created with ReadWriteSubTree so the subkeys below
                        // them can also be written.
                        key = parent.CreateSubKey(keyName, writeable ? RegistryKeyPermissionCheck.ReadWriteSubTree : RegistryKeyPermissionCheck.Default);
                    }
                }
            }

            return key;
        }
    }
}
