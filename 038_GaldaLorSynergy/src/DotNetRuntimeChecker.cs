/*
 * Uses the local machine registry and the file system to check whether a given .NET Framework
 * version is installed in its full form. The constructor computes the version folder once, by
 * joining the string InstallRoot value under the .NETFramework key with the version string. A
 * version counts as installed when a registry subkey named after it exists and that folder exists.
 * The full check also requires three named files in that folder.
 */
using System;
using System.Collections.Generic;

namespace GaldaLor.Synergy
{
    public class DotNetRuntimeChecker {
 
        private readonly string expectedVersion;
        /// <summary>
        /// Files probed inside the version folder; if any one is missing, FullFrameworkFilesFound
        /// is false.
        /// </summary>
        private readonly string[] expectedFilesForFullFramework = { "mscorrc.dll", "System.Design.dll", "System.Web.dll" };
        /// <summary>
        /// Null when the .NETFramework key or a string InstallRoot value is absent.
        /// </summary>
        public string DotNetInstallRoot { get; private set; }

        public DotNetRuntimeChecker(string expectedVersion)
        {
            this.expectedVersion = expectedVersion;
            this.DotNetInstallRoot = GetDotNetInstallRootForVersion(expectedVersion);
        }

        public bool IsMatchingVersionInstalled
        {
            get
            {
                // OpenSubKey returns null for a missing key, and a using block accepts null, so no
                // check is needed before disposal.
                using (Microsoft.Win32.RegistryKey versionKey = GetFrameworkRegistryKeyForVersion(expectedVersion))
                {
                    return versionKey != null
                             && DotNetInstallRoot != null
                             && System.IO.Directory.Exists(DotNetInstallRoot);
                }
            }
        }

        public bool FullFrameworkFilesFound
        {
            get
            {
                // Evaluated first so DotNetInstallRoot is known to be non-null before Path.Combine
                // uses it.
                return IsMatchingVersionInstalled
                         && FoundAllNamedFrameworkFiles(expectedFilesForFullFramework);
            }
        }

        private bool FoundAllNamedFrameworkFiles(IEnumerable<string> fileNames)
        {

            // Returns false at the first missing file; an empty list yields true.
            foreach (string fileName in fileNames)
            {
                if (!System.IO.File.Exists(System.IO.Path.Combine(DotNetInstallRoot, fileName)))
                {
                    return false;
                }
            }

            return true;
        }

        private static Microsoft.Win32.RegistryKey GetFrameworkRegistryKeyForVersion(string dotNetVersion)
        {

            // For example, version "vX" gives Software\Microsoft\.NETFramework\vX.
            string keyNameForVersion = string.Format("Software\\Microsoft\\.NETFramework\\{0}", dotNetVersion);

            return Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyNameForVersion);
        }

        private static string GetDotNetInstallRootForVersion(string expectedVersion)
        {
            string installRoot = GetDotNetInstallRoot();

            if (installRoot == null)
            {
                return null;
            }

            // The version string becomes a subfolder name, so a root ending in a folder named
            // Framework gives Framework\vX for "vX".
            return System.IO.Path.Combine(installRoot, expectedVersion);
        }

        private static string GetDotNetInstallRoot()
        {
            using (Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\.NETFramework"))
            {
                if (registryKey == null)
                {
                    return null;
                }

                // GetValueKind throws when the value is absent, so the value's presence is
                // checked first.
                if (registryKey.GetValue("InstallRoot") == null
                    || registryKey.GetValueKind("InstallRoot") != Microsoft.Win32.RegistryValueKind.String)
                {
                    return null;
                }

                return (string)registryKey.GetValue("InstallRoot");
            }
        }

    }
}
