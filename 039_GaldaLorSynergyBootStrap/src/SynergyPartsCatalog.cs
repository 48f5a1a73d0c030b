using System;
using System.Linq;
using System.ComponentModel.Composition.Hosting;
using System.Reflection;
using System.IO;

namespace GaldaLor.Synergy.BootStrap
{
    /// <summary>
    /// Custom Aggregate Catalog  for loading only specific type of plugin dlls.
    /// </summary>
    class SynergyPartsCatalog : AggregateCatalog
    {
        // Prefixes you don't want loaded.
        private string[] ignorePrefixes = new[] { "Aspose.", "DundasWin", "ICreate.", "Interop.", "Ionic.", "ManageOntap", "Microsoft.", "NDesk.",
            "net20comp.", "NSubstitute", "ntapadmin", "nunit", "subsys.", "Syncfusion.", "Telerik.", "WeifenLuo.", "zip.", "SynergyDatabase" };

        // Suffixes you don't want loaded.
        private string[] ignoreSuffixes = new[] { "Tests.dll" };

        //Constructor: load specific assemblies from our running directory and the plugins directory.
        public SynergyPartsCatalog()
        {
            // CodeBase is a file URI, so LocalPath is needed to turn it into a normal folder path.
            string uriExePathStr    = new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;
            string exePathStr       = Path.GetDirectoryName(uriExePathStr);
            DirectoryInfo dirInfo   = new DirectoryInfo(exePathStr);

            // The program folder is scanned without subfolders. Only the plugins folder is
            // searched recursively.
            AddDirectoryToCatalog(dirInfo, false);

            exePathStr              = Path.Combine(exePathStr, "plugins");
            // The plugins folder is optional. When it is missing, only the program folder is
            // loaded.
            if (Directory.Exists(exePathStr))
            {
                dirInfo             = new DirectoryInfo(exePathStr);
                AddDirectoryToCatalog(dirInfo, true);
            }
        }

        /// <summary>
        /// Adds the directory to catalog, while not including the non valid dlls.
        /// </summary>
        /// <param name="dirInfo">The dir info.</param>
        /// <param name="includeSubdirectories">if set to <c>true</c> [include subdirectories].</param>
        private void AddDirectoryToCatalog(DirectoryInfo dirInfo, bool includeSubdirectories)
        {
            FileInfo[] dllList = dirInfo.GetFiles("*.dll");
            foreach (FileInfo dllInfo in dllList)
            {
                // Each allowed file gets its own DirectoryCatalog, with its file name as the
                // search pattern, so files that were filtered out never load.
                if (IsDllAllowedInCatalog(dllInfo.Name))
                    this.Catalogs.Add(new DirectoryCatalog(dirInfo.FullName, dllInfo.Name));
            }

            if (includeSubdirectories)
            {
                DirectoryInfo[] subDirList = dirInfo.GetDirectories();
                foreach (DirectoryInfo subDir in subDirList)
                    AddDirectoryToCatalog(subDir, includeSubdirectories);
            }
        }

        /// <summary>
        /// Checks whether given filename is suppose to be a valid dll or not.
        /// Helps to avoid bootstrap trying to load non valid dlls.
        /// </summary>
        /// <param name="filename">The filename.</param>
        private bool IsDllAllowedInCatalog(string filename)
        {
            // Check ignorable prefixes - e.g. Microsoft.*
            var prefixes = ignorePrefixes.Where(x => filename.StartsWith(x, StringComparison.InvariantCultureIgnoreCase));
            // Matching ignores case and looks only at the start of the name. "microsoft.foo.dll"
            // is skipped, but "MicrosoftX.dll" is kept. "SynergyDatabase" has no trailing dot, so
            // "SynergyDatabaseTools.dll" is skipped as well.
            if (prefixes.Count() > 0)
                return false;

            // Check ignorable Sufixes - e.g. *Tests.dll
            var suffixes = ignoreSuffixes.Where(x => filename.EndsWith(x, StringComparison.InvariantCultureIgnoreCase));
            // "Core.Tests.dll" is skipped, but "CoreTest.dll" is kept.
            if (suffixes.Count() > 0)
                return false;

            return true;
        }
    }
}
