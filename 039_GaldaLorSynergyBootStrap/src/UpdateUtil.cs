/*
 * Reads an XML update manifest over HTTP and, based on what it lists, offers full installers,
 * replaces single files in the application directory, or follows links to further per-plugin
 * manifests. CheckForSoftwareUpdates enters ProcessUpdates, which runs installers first, then
 * patches, then plugin manifests, and each step can end the chain by returning false.
 * ProcessInstallers can also turn off the later patch and plugin steps through its ref flags.
 * ComparePatchVersion decides whether each Installer or Patch node applies, and DownloadPatch
 * fetches the file, decrypting and gunzipping it when asked. Progress and prompts go through a
 * BackgroundWorker, and a false result tells the caller to stop loading the application.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using System.ComponentModel;
using System.Security.Policy;
using System.Security.Cryptography;
using System.Windows;
using Ionic.Zip;
using GaldaLor.Synergy.BootStrap.Properties;
using GaldaLor.Synergy.BootStrap.ViewModel;


namespace GaldaLor.Synergy.BootStrap
{
    public class UpdateUtil
    {
        /// <summary>
        /// These codes go in the percentage argument of ReportProgress to label each report. The
        /// handler in CheckForUpdatesView does not read them; it tells reports apart by the type of
        /// UserState (string or UpdateFoundViewModel).
        /// </summary>
        public enum UpdateStatus
        {
            NONE = 0,
            CHECKING = 1,
            DLOAD_INSTALLER = 2,
            DLOAD_PATCH = 3,
            FOUND_INSTALLER = 4
        }

        /// <summary>
        /// Both manifest URLs are built once, when the type is initialized, from the host address
        /// that FrameworkUtil reports. GetUpdateXmlUrl picks the Dev one in developer mode.
        /// </summary>
        public static readonly string UrlSynergyUpdateInfo = String.Format("http://{0}/Synergy3Version.xml",
                                                                           FrameworkUtil.Instance.SynergyWebIp);

        public static readonly string UrlSynergyUpdateInfoDev =
            String.Format("http://{0}/Synergy3VersionDev.xml", FrameworkUtil.Instance.SynergyWebIp);

        /// <summary>
        /// A patch URL ending in this suffix is a zip archive. It is saved as the target path plus
        /// this suffix and then extracted over the target.
        /// </summary>
        private const string ZipPatchExtension = ".synergy-zip-patch";

        private static UpdateUtil instance = null;
        private static Object objLock = new Object();

        /// <summary>
        /// Read once at type load. ComparePatchVersion compares against it for any node that has no
        /// CompareFile element.
        /// </summary>
        private static System.Version synergyVersion = AssemblyUtil.Instance.GetSynergyFrameworkVersion();

        private XmlParseUtil xmlParse = XmlParseUtil.Instance;

        /// <summary>
        /// Singleton instance accessor.
        /// </summary>
        public static UpdateUtil Instance
        {
            get
            {
                // Taking the lock on every access means two threads can't both see null and each
                // build an instance.
                lock (objLock)
                {
                    if (instance == null)
                    {
                        instance = new UpdateUtil();
                    }
                }
                return instance;
            }
        }


        private UpdateUtil()
        {
        }

        public string GetUpdateXmlUrl(bool isDeveloperMode)
        {
            if (!isDeveloperMode)
            {
                return UrlSynergyUpdateInfo;
            }
            else
            {
                return UrlSynergyUpdateInfoDev;
            }
        }

        /// <summary>
        /// Passing checkPlugins as true means the PluginPatch entries of the top-level manifest are
        /// followed. With checkOnly, the first applicable patch makes the result false and nothing
        /// is installed.
        /// </summary>
        public bool CheckForSoftwareUpdates(BackgroundWorker bgwWorker, bool checkInstallers, bool developerMode,
                                            bool checkOnly)
        {
            String url = Instance.GetUpdateXmlUrl(developerMode);
            string description = Resources.SYNERGY_FRAMEWORK_NAME;
            return ProcessUpdates(bgwWorker, checkInstallers, true, developerMode, url, description, checkOnly);
        }

        /// <summary>
        /// Runs installers, then patches, then plugin manifests, and skips the rest once a step
        /// returns false. When the manifest can't be loaded, xmlRoot is null and the method returns
        /// true, so loading goes on. Nested calls from ProcessPluginUpdates pass checkPlugins as
        /// false, so only one level of plugin manifests is followed.
        /// </summary>
        private bool ProcessUpdates(BackgroundWorker bgwWorker, bool checkInstallers, bool checkPlugins,
                                    bool developerMode, string url, string description, bool checkOnly)
        {
            bool continueLoading = true;

            if (bgwWorker != null)
            {
                string statusMsg = String.Format(Resources.MSG_CHECKING, description);
                bgwWorker.ReportProgress((int)UpdateStatus.CHECKING, statusMsg);
            }

            XmlNode xmlRoot = GetUpdateInfoXml(url);
            if (xmlRoot != null)
            {
                // Both flags start enabled. ProcessInstallers overwrites both through ref whenever
                // it runs.
                bool processPatches = true;
                bool processPlugins = checkPlugins;
                if (checkInstallers)
                {
                    continueLoading = ProcessInstallers(bgwWorker, xmlRoot, ref processPatches, ref processPlugins);
                }

                if (continueLoading)
                {
                    if (processPatches)
                    {
                        continueLoading = ProcessPatches(bgwWorker, xmlRoot, developerMode, checkOnly);
                    }
                }
                
                if (continueLoading)
                {
                    // Both flags are tested because ProcessInstallers resets processPlugins to
                    // true even on a nested call where checkPlugins was false.
                    if (processPlugins && checkPlugins)
                    {
                        continueLoading = ProcessPluginUpdates(bgwWorker, xmlRoot, checkInstallers, developerMode,
                                                               checkOnly);
                    }
                }
            }

            return continueLoading;
        }

        /// <summary>
        /// Each PluginPatch node that has both a URL and a Description starts a nested
        /// ProcessUpdates on that URL, using the description in status text. Entries missing either
        /// element are skipped, and the loop stops at the first nested call that returns false.
        /// </summary>
        private bool ProcessPluginUpdates(BackgroundWorker bgwWorker, XmlNode node, bool checkInstallers,
                                          bool developerMode, bool checkOnly)
        {
            bool continueLoading = true;

            XmlNodeList nodePluginPatches = node.SelectNodes("PluginPatch");
            if (nodePluginPatches != null)
            {
                foreach (XmlNode plgPatch in nodePluginPatches)
                {
                    string pluginUrl = xmlParse.GetChildElementText(plgPatch, "URL", true);
                    string pluginDescr = xmlParse.GetChildElementText(plgPatch, "Description", true);
                    if (pluginUrl != null && pluginDescr != null)
                    {
                        continueLoading = ProcessUpdates(bgwWorker, checkInstallers, false, developerMode, pluginUrl,
                                                         pluginDescr, checkOnly);
                        if (!continueLoading)
                        {
                            break;
                        }
                    }
                }
            }

            return continueLoading;
        }

        /// <summary>
        /// For each Installer node that ComparePatchVersion reports as newer (negative result), the
        /// user is asked whether to install it. An accepted installer is downloaded and launched,
        /// which stops loading. Declining a forced installer also stops loading; declining an
        /// optional one does not.
        /// </summary>
        private bool ProcessInstallers(BackgroundWorker bgwWorker, XmlNode node, ref bool processPatches,
                                       ref bool processPlugins)
        {
            bool continueLoading = true;
            AssemblyUtil asmUtil = AssemblyUtil.Instance;
            bool npo = false;
            bool npp = false;

            // A missing or unreadable element counts as false. So once an installer applies,
            // patches and plugin updates are skipped unless the manifest allows them.
            if (!xmlParse.GetChildElementBoolean(node, "PatchOldVersions", ref npo))
            {
                npo = false;
            }

            if (!xmlParse.GetChildElementBoolean(node, "PatchPluginsOldVersions", ref npp))
            {
                npp = false;
            }

            // These defaults hold only while no Installer node applies. The first one that applies
            // replaces them with the manifest values.
            processPatches = true;
            processPlugins = true;
            XmlNodeList nodes = node.SelectNodes("Installer");
            if (nodes != null)
            {
                foreach (XmlNode nodeInstaller in nodes)
                {
                    System.Version patchVersion = new System.Version(0, 0, 0, 0);
                    System.Version compareVersion = new System.Version(0, 0, 0, 0);

                    if (ComparePatchVersion(nodeInstaller, ref patchVersion, ref compareVersion) < 0)
                    {
                        processPatches = npo;
                        processPlugins = npp;
                        bool force = false;

                        string minVersion = xmlParse.GetChildElementText(nodeInstaller, "MinimumVersion", true);
                        if (minVersion != null)
                        {
                            System.Version minRequired = new System.Version(minVersion);
                            if (compareVersion.CompareTo(minRequired) < 0)
                            {
                                force = true;
                            }
                        }

                        string compName = xmlParse.GetChildElementText(nodeInstaller, "ComponentName", false);
                        string notesURL = xmlParse.GetChildElementText(nodeInstaller, "NotesURL", false);
                        UpdateFoundViewModel mdlUpdateFound = 
                            new UpdateFoundViewModel(compName, compareVersion.ToString(), patchVersion.ToString(), force, notesURL);

                        if (bgwWorker != null)
                        {
                            // The worker thread blocks here until the UI handler sets the event
                            // after the prompt dialog returns. Without the wait, Result would be
                            // read before the user answered. With no worker, no prompt is shown
                            // and Result keeps its default of false.
                            mdlUpdateFound.Tag = new System.Threading.ManualResetEvent(false);
                            bgwWorker.ReportProgress((int)UpdateStatus.FOUND_INSTALLER, mdlUpdateFound);
                            ((System.Threading.ManualResetEvent)mdlUpdateFound.Tag).WaitOne();
                        }

                        bool agree = mdlUpdateFound.Result;
                        if (agree)
                        {
                            if (bgwWorker != null)
                            {
                                String strDLoad = String.Format(Resources.MSG_DOWNLOADING_INSTALLER, compName);
                                bgwWorker.ReportProgress((int)UpdateStatus.DLOAD_INSTALLER, strDLoad);
                            }

                            // ProcessInstaller returns false after a successful download and
                            // launch, which ends the installer loop and the rest of the update
                            // chain.
                            continueLoading = ProcessInstaller(nodeInstaller);
                        }
                        else if (force)
                        {
                            continueLoading = false;
                        }
                    }

                    if (!continueLoading)
                    {
                        break;
                    }
                }
            }

            return continueLoading;
        }

        /// <summary>
        /// Takes the file name after the last '/' of InstallerURL. An ".egp" file is decrypted and
        /// saved as ".exe"; ".exe" and ".msi" files are saved unchanged; any other extension is not
        /// downloaded. For example, ".../Setup.egp" becomes InternetCache\Setup.exe. On failure an
        /// error box is shown and true is returned so loading continues; on success the file is run
        /// elevated and false is returned.
        /// </summary>
        private bool ProcessInstaller(XmlNode nodeInstaller)
        {
            bool continueLoading = true;
            bool downloaded = false;
            string installerURL = xmlParse.GetChildElementText(nodeInstaller, "InstallerURL", true);
            string pathName = null;
            if (installerURL != null)
            {
                int pos = installerURL.LastIndexOf('/');
                // Rejects URLs with no '/' past the first character and URLs ending in '/'. The
                // extension check below likewise needs a non-empty base name and a non-empty
                // extension.
                if (pos > 0 && pos < installerURL.Length - 1)
                {
                    string fileName = installerURL.Substring(pos + 1);
                    int extnPos = fileName.LastIndexOf(".");
                    if (extnPos > 0 && extnPos < fileName.Length - 1)
                    {
                        String extn = fileName.Substring(extnPos + 1).ToLower();
                        bool encrypted = false;
                        if (extn.CompareTo("egp") == 0)
                        {
                            fileName = String.Format("{0}.exe", fileName.Substring(0, extnPos));
                            encrypted = true;
                        }
                        else if (extn.CompareTo("exe") != 0 && extn.CompareTo("msi") != 0)
                        {
                            fileName = null;
                        }

                        // File names that contain characters invalid for a file name are not
                        // downloaded, which leaves downloaded false.
                        if (fileName != null && fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0)
                        {
                            String intCache = Environment.GetFolderPath(Environment.SpecialFolder.InternetCache).ToString();
                            pathName = String.Format("{0}\\{1}", intCache, fileName);
                            downloaded = DownloadPatch(installerURL, pathName, encrypted);
                        }
                    }
                }
            }

            if (!downloaded)
            {
                string strTitle = Resources.TITLE_DOWNLOAD_FAILED;
                string strMessage = Resources.MSG_DOWNLOAD_FAILED;
                MessageBox.Show(strMessage, strTitle, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                continueLoading = false;
                BootCommon.Instance.RunAsAdmin(pathName);
            }

            return continueLoading;
        }

        /// <summary>
        /// Process all patches in the node.
        /// </summary>
        private bool ProcessPatches(BackgroundWorker bgwWorker, XmlNode xmlRoot, bool developerMode, bool checkOnly)
        {
            bool continueLoading = true;
            AssemblyUtil asmUtil = AssemblyUtil.Instance;

            // For each Patch node that applies: with checkOnly, return false at once. If the
            // framework is already loaded, tell the user to restart and stop while still returning
            // true. With admin rights, apply the patch and move on to the next node. Otherwise
            // relaunch the updater elevated and return false.
            XmlNodeList nodes = xmlRoot.SelectNodes("Patch");
            if (nodes != null)
            {
                // Both conditions are evaluated once, before the loop, and hold for every node in
                // it.
                bool frameworkLoaded = asmUtil.IsFrameworkLoaded();
                bool adminRights = BootCommon.Instance.HaveAdminRights();
                foreach (XmlNode nodePatch in nodes)
                {
                    System.Version patchVersion = new System.Version(0, 0, 0, 0);
                    System.Version compareVersion = new System.Version(0, 0, 0, 0);

                    if (ComparePatchVersion(nodePatch, ref patchVersion, ref compareVersion) < 0)
                    {
                        if (checkOnly)
                        {
                            continueLoading = false;
                            break;
                        }
                        else if (frameworkLoaded)
                        {
                            string msgTitle = Resources.TITLE_PATCH_AVAILABLE;
                            string strText = Resources.MSG_PATCH_AVAILABLE_RESTART;
                            MessageBox.Show(strText, msgTitle, MessageBoxButton.OK, MessageBoxImage.Information);
                            break;
                        }
                        else if (adminRights)
                        {
                            // Process single patch.
                            ProcessPatch(bgwWorker, nodePatch);
                        }
                        else
                        {
                            // Relaunch SynergyUpdater as an administrator.
                            continueLoading = false;
                            string msgTitle = Resources.TITLE_PATCH_AVAILABLE;
                            string strText = Resources.MSG_PATCH_AVAILABLE_UAC;
                            MessageBox.Show(strText, msgTitle, MessageBoxButton.OK, MessageBoxImage.Information);

                            // The updater executable is expected in the application directory. It
                            // receives this process's arguments so it can resume with the same
                            // options.
                            string updaterCmd = Path.Combine(AssemblyUtil.Instance.GetApplicationDirectory(),
                                                             "SynergyUpdater.exe");
                            String[] args = Environment.GetCommandLineArgs();
                            StringBuilder bld = new StringBuilder();
                            // Note, we start at 1 to skip the exe.
                            for (int i = 1; i < args.Length; i++)
                            {
                                // Separates quoted arguments with single spaces. The loop starts
                                // at index 1, which skips the executable path.
                                if (bld.Length > 0)
                                {
                                    bld.Append(" ");
                                }
                                // Each argument is wrapped in double quotes. For example,
                                // arguments ["app.exe", "-testupdates", "a b"] become
                                // "\"-testupdates\" \"a b\"".
                                bld.AppendFormat("\"{0}\"", args[i]);
                            }

                            BootCommon.Instance.RunAsAdmin(updaterCmd, bld.ToString(), -1);
                            break;
                        }
                    }
                }
            }

            return continueLoading;
        }

        /// <summary>
        /// Process the download and patching of a single patched component.
        /// </summary>
        private bool ProcessPatch(BackgroundWorker bgwWorker, XmlNode nodePatch)
        {
            // Requires PatchURL and LocalFile, and refuses a LocalFile that resolves outside the
            // application directory. It then moves the current file to a ".bak" backup, downloads
            // the new file (extracting it when zipped), and restores the backup on failure.
            // Returns true only when the new file was written.
            bool downloaded = false;
            string patchURL = xmlParse.GetChildElementText(nodePatch, "PatchURL", true);
            string localFile = xmlParse.GetChildElementText(nodePatch, "LocalFile", true);
            string descr = xmlParse.GetChildElementText(nodePatch, "Description", true);

            if (patchURL != null && localFile != null)
            {
                // For example, LocalFile "..\\x.dll" resolves above the application directory, so
                // the method returns false before any file is touched.
                if (!IsInsideFolder(AssemblyUtil.Instance.GetApplicationDirectory(),
                                    Path.Combine(AssemblyUtil.Instance.GetApplicationDirectory(), localFile)))
                {
                    return false;
                }

                if (descr != null && bgwWorker != null)
                {
                    String strStatus = String.Format(Resources.MSG_DOWNLOADING_PATCH, descr);
                    bgwWorker.ReportProgress((int)UpdateStatus.DLOAD_PATCH, strStatus);
                }

                // Both paths start out the same. Only patchPathName gains the zip suffix, so the
                // archive lands next to the target and is extracted onto origPathName.
                string patchPathName = Path.Combine(AssemblyUtil.Instance.GetApplicationDirectory(), localFile);
                string origPathName = Path.Combine(AssemblyUtil.Instance.GetApplicationDirectory(), localFile);
                if (patchURL.EndsWith(ZipPatchExtension))
                {
                    patchPathName += ZipPatchExtension;
                }
                // Any earlier backup is deleted first. If that deletion fails, the next check sees
                // the backup still present and skips the whole patch, returning false.
                string backupPathName = origPathName + ".bak";
                if (File.Exists(backupPathName))
                {
                    try
                    {
                        File.Delete(backupPathName);
                    }
                    catch (Exception)
                    { }
                }

                if (!File.Exists(backupPathName))
                {
                    try
                    {
                        File.Move(origPathName, backupPathName);
                    }
                    catch (Exception)
                    { }

                    // If the original file exists, the upgrade goes ahead only when it was
                    // successfully moved to the backup. If it doesn't exist, the patch installs a
                    // new file and no backup is needed.
                    bool origRenamed = File.Exists(backupPathName);
                    bool doUpgrade = File.Exists(origPathName) ? origRenamed : true;
                    if (doUpgrade)
                    {
                        // The ".egp" ending is matched case-insensitively, unlike the zip suffix.
                        bool encrypted = patchURL.EndsWith(".egp", true, null);
                        downloaded = DownloadPatch(patchURL, patchPathName, encrypted);
                        if (downloaded && patchPathName.EndsWith(ZipPatchExtension))
                        {
                            // The archive is deleted after extraction whether or not the
                            // extraction succeeded.
                            downloaded = UnzipPatch(patchPathName, origPathName);
                            File.Delete(patchPathName);
                        }

                        // On failure, any partial target is removed and the backup is moved back,
                        // so the previous file returns. Errors during this rollback are ignored.
                        if (!downloaded)
                        {
                            try
                            {
                                if (File.Exists(origPathName))
                                {
                                    File.Delete(origPathName);
                                }
                                File.Move(backupPathName, origPathName);
                            }
                            catch (Exception)
                            { }
                        }
                    }
                }
            }

            return downloaded;
        }

        /// <summary>
        /// Normalizes the base folder to end with exactly one separator before a case-insensitive
        /// prefix test. This keeps "C:\\App" from matching "C:\\AppOther\\x". An empty base folder
        /// means the current directory.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string pathName)
        {
            string root = Path.GetFullPath(String.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
                              .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                          + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(pathName);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The archive must hold exactly one entry whose name equals the target file name, ignoring
        /// case. That entry is extracted into the target's directory, using a password when the
        /// entry is encrypted. Success is judged by the target file existing afterwards, and any
        /// extraction error returns false.
        /// </summary>
        private bool UnzipPatch(string zipFileName, string patchPathName)
        {
            bool unzipped = false;
            ZipFile zip = new ZipFile(zipFileName);
            string unzipPath = Path.GetDirectoryName(patchPathName);
            string patchFileName = Path.GetFileName(patchPathName);

            if (zip.EntryFileNames.Count == 1)
            {
                ZipEntry entry = zip.Entries.First<ZipEntry>();
                if (StringComparer.InvariantCultureIgnoreCase.Compare(entry.FileName, patchFileName) == 0)
                {
                    try
                    {
                        if (entry.UsesEncryption)
                        {
                            entry.ExtractWithPassword(unzipPath, GetZipPatchPassword(patchFileName));
                        }
                        else
                        {
                            entry.Extract(unzipPath);
                        }
                        unzipped = File.Exists(patchPathName);
                    }
                    catch (Exception)
                    { }
                }
            }

            zip.Dispose();
            return unzipped;
        }

        /// <summary>
        /// Shifts each ASCII letter one place forward, wrapping z to a and Z to A, and leaves every
        /// other character unchanged. For example, "Ab.z" becomes "Bc.a".
        /// </summary>
        private string GetZipPatchPassword(string patchFileName)
        {
            StringBuilder encPlain = new StringBuilder();
            foreach (char ch in patchFileName)
            {
                char str = ch;
                char cnv = str;
                if (cnv == 'z')
                {
                    cnv = 'a';
                }
                else if (str == 'Z')
                {
                    cnv = 'A';
                }
                else if ((cnv >= 'a' && cnv <= 'y') || (cnv >= 'A' && cnv <= 'Y'))
                {
                    cnv++;
                }

                encPlain.Append(cnv);
            }

            return encPlain.ToString();
        }

        /// <summary>
        /// A negative result means the node applies. With no Version element the result is 0 and
        /// the node is ignored. With no CompareFile, the framework version is compared to Version.
        /// When CompareFile is missing on disk, the result is -1 if InstallIfMissing is set and 1
        /// otherwise. A positive CompareSize gives -1 on any size mismatch and 0 on a match;
        /// otherwise the file's assembly version is compared to Version.
        /// </summary>
        private int ComparePatchVersion(XmlNode node, ref System.Version patchVersion, ref System.Version compareVersion)
        {
            int comp = 0;
            AssemblyUtil asmUtil = AssemblyUtil.Instance;
            String version = xmlParse.GetChildElementText(node, "Version", true);
            if (version != null)
            {
                string compareFile = xmlParse.GetChildElementText(node, "CompareFile", true);
                bool install = false;

                patchVersion = new System.Version(version);

                if (!xmlParse.GetChildElementBoolean(node, "InstallIfMissing", ref install))
                {
                    install = false;
                }

                if (compareFile == null)
                {
                    comp = synergyVersion.CompareTo(patchVersion);
                    compareVersion = synergyVersion;
                }
                else
                {
                    string fileToCheck = Path.Combine(asmUtil.GetApplicationDirectory(), compareFile);
                    if (!File.Exists(fileToCheck))
                    {
                        // For example, a node naming a file the user doesn't have applies only
                        // when InstallIfMissing is true.
                        comp = install ? -1 : 1;
                    }
                    else
                    {
                        long fileSize = -1;
                        if (!xmlParse.GetChildElementLong(node, "CompareSize", ref fileSize))
                        {
                            fileSize = -1;
                        }
                        if (fileSize > 0)
                        {
                            try
                            {
                                FileInfo fi = new FileInfo(fileToCheck);
                                if (fi != null)
                                {
                                    comp = (fi.Length == fileSize ? 0 : -1);
                                }
                            }
                            catch (Exception)
                            { }
                        }
                        else
                        {
                            // When no assembly version can be read, comp stays 0, so the node does
                            // not apply and compareVersion keeps its default.
                            System.Version version_compare = asmUtil.GetAssemblyVersion(fileToCheck);
                            if (version_compare != null)
                            {
                                compareVersion = version_compare;
                                comp = version_compare.CompareTo(patchVersion);
                            }
                        }
                    }
                }
            }

            if (comp < 0)
            {
                // Require checks can only cancel an applicable node, setting it to 1. Each
                // required file must exist. When RequireVersion is given, the file's version must
                // be readable and either equal to it (RequireExactVersion) or at least that
                // version. Require nodes without RequireFile are ignored.
                XmlNodeList nodes = node.SelectNodes("Require");
                if (nodes != null)
                {
                    foreach (XmlNode reqNode in nodes)
                    {
                        string reqFile = xmlParse.GetChildElementText(reqNode, "RequireFile", true);
                        if (reqFile != null)
                        {
                            string requireFileName = Path.Combine(asmUtil.GetApplicationDirectory(), reqFile);
                            if (!File.Exists(requireFileName))
                            {
                                comp = 1;
                                break;
                            }
                            else
                            {
                                string reqVer = xmlParse.GetChildElementText(reqNode, "RequireVersion", true);
                                if (reqVer != null)
                                {
                                    System.Version reqVersion = new System.Version(reqVer);
                                    System.Version currVersion = asmUtil.GetAssemblyVersion(requireFileName);
                                    if (currVersion == null)
                                    {
                                        comp = 1;
                                        break;
                                    }
                                    bool exact = false;
                                    if (!xmlParse.GetChildElementBoolean(reqNode, "RequireExactVersion", ref exact))
                                    {
                                        exact = false;
                                    }
                                    if (exact)
                                    {
                                        if (currVersion.CompareTo(reqVersion) == 0)
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            comp = 1;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        if (currVersion.CompareTo(reqVersion) < 0)
                                        {
                                            comp = 1;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return comp;
        }

        /// <summary>
        /// Creates the target directory if needed and gives up without a request if it still
        /// doesn't exist. The body is copied in 2048-byte reads; when encryptedGzipFile is set, it
        /// is first decrypted with an algorithm built from the URL and then gunzipped. Any
        /// exception closes what was opened and returns false.
        /// </summary>
        private bool DownloadPatch(string url, string localFileName, bool encryptedGzipFile)
        {
            Stream fileDsk = null;
            HttpWebResponse response = null;
            bool fileDskOpen = false;
            bool result = false;
            try
            {
                string localPath = Path.GetDirectoryName(localFileName);
                if (localPath != null)
                {
                    if (!Directory.Exists(localPath))
                    {
                        try
                        {
                            Directory.CreateDirectory(localPath);
                        }
                        catch (Exception)
                        { }
                    }
                    if (!Directory.Exists(localPath))
                    {
                        localPath = null;
                    }
                }

                if (localPath != null)
                {
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                    response = (HttpWebResponse)request.GetResponse();

                    Stream strm = response.GetResponseStream();
                    if (encryptedGzipFile)
                    {
                        // The decryptor is built from the URL string, so the URL passed in must be
                        // the one the download came from.
                        SymmetricAlgorithm enc = Crypto.Instance.CreateSymmetricCrypto(url);
                        CryptoStream encr = new CryptoStream(strm, enc.CreateDecryptor(), CryptoStreamMode.Read);
                        System.IO.Compression.GZipStream gzip = new System.IO.Compression.GZipStream(encr, System.IO.Compression.CompressionMode.Decompress);
                        strm = gzip;
                    }

                    fileDsk = new FileStream(localFileName, FileMode.Create, FileAccess.Write, FileShare.None);
                    fileDskOpen = true;
                    const int bufferSize = 2048;
                    byte[] buffer = new byte[bufferSize + 1];

                    int readBytes = strm.Read(buffer, 0, bufferSize);
                    while (readBytes > 0)
                    {
                        fileDsk.Write(buffer, 0, readBytes);
                        readBytes = strm.Read(buffer, 0, bufferSize);
                    }

                    fileDsk.Flush();
                    fileDsk.Close();
                    fileDskOpen = false;
                    strm.Close();
                    response.Close();

                    result = true;
                }
            }
            catch (Exception)
            {
                if (fileDskOpen)
                {
                    fileDsk.Close();
                }
                if (response != null)
                {
                    response.Close();
                }
            }

            return result;
        }

        public XmlNode GetUpdateInfoXml(bool isDevelopmentMode)
        {
            return GetUpdateInfoXml(Instance.GetUpdateXmlUrl(isDevelopmentMode));
        }

        /// <summary>
        /// DTD processing is prohibited. Any network or parse failure returns null, which
        /// ProcessUpdates treats as having nothing to update.
        /// </summary>
        private XmlNode GetUpdateInfoXml(string url)
        {
            XmlNode result = null;

            try
            {
                XmlDocument doc = new XmlDocument();
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Prohibit;
                using (XmlReader reader = XmlReader.Create(url, settings))
                {
                    doc.Load(reader);
                }
                result = doc.DocumentElement;
            }
            catch (Exception)
            {
                result = null;
            }

            return result;
        }
    }
}
