using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace GaldaLor.Synergy.BootStrap
{
    public class AssemblyUtil
    {
        private AssemblyUtil() { }

        private static AssemblyUtil instance = null;
        private static System.Object objLock = new System.Object();

        /// <summary>
        /// Creates the instance on first access; the lock keeps two threads from each building one.
        /// </summary>
        public static AssemblyUtil Instance
        {
            get
            {
                lock (objLock)
                {
                    if (instance == null)
                    {
                        instance = new AssemblyUtil();
                    }
                    return instance;
                }
            }
        }

        public string GetApplicationDirectory()
        {
            // Prefers the entry assembly's folder and falls back to this assembly's folder when
            // there is no entry assembly, as happens when managed code is started from an
            // unmanaged host.
            return GetApplicationDirectoryFromEntryAssembly() ?? GetApplicationDirectoryFromExecutingAssembly();
        } // GetApplicationDirectory

        public string GetApplicationDirectoryFromEntryAssembly()
        {
            Assembly entryAssembly = Assembly.GetEntryAssembly();
            
            if (entryAssembly == null)
            {
                return null;
            }

            var dirName = entryAssembly.Location.ToString();
            // trim off the filename (".exe")
            int lastSlash = dirName.LastIndexOf('\\');
            if (lastSlash > 0)
            {
                dirName = dirName.Substring(0, lastSlash);
            }
            return dirName;
        }

        public string GetApplicationDirectoryFromExecutingAssembly()
        {
            // CodeBase is a file URI, so it goes through Uri to get a local path before the file
            // name is dropped.
            var localPath = new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;
            return Path.GetDirectoryName(localPath);
        }

        /// <summary>
        /// Returns the value of the first GuidAttribute, or an empty string for a null assembly or
        /// one without the attribute.
        /// </summary>
        public string GetAssemblyGUID(Assembly assembly)
        {
            string guid = String.Empty;

            if (assembly != null)
            {
                object[] attributes = assembly.GetCustomAttributes(typeof(GuidAttribute), false);

                if (attributes != null && attributes.Length > 0)
                {
                    GuidAttribute guidAttr = (GuidAttribute)attributes[0];
                    guid = guidAttr.Value;
                }
            }

            return guid;
        }

        public Version GetAssemblyVersion(Assembly assembly)
        {
            AssemblyName assemblyName = assembly.GetName();
            return GetAssemblyVersion(assemblyName);
        }

        public Version GetAssemblyVersion(string assemblyName)
        {
            Version version = null;

            try
            {
                AssemblyName name = AssemblyName.GetAssemblyName(assemblyName);
                version = GetAssemblyVersion(name);
            }
            catch
            {
                version = new Version(0, 0, 0, 0);
            }

            return version;
        }

        /// <summary>
        /// Returns null only when given a null name.
        /// </summary>
        private Version GetAssemblyVersion(AssemblyName assemblyName)
        {
            Version version = null;

            if (assemblyName != null)
            {
                version = assemblyName.Version;
            }

            return version;
        }

        public string GetAssemblyCompany(Assembly assembly)
        {
            string AssemblyCompany = String.Empty;

            if (assembly != null)
            {
                object[] CustomAttributes = assembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);

                if (CustomAttributes.Length > 0)
                {
                    AssemblyCompany = ((AssemblyCompanyAttribute)CustomAttributes[0]).Company;
                }
            }

            return AssemblyCompany;
        }

        public Version GetSynergyVersion()
        {
            string mainExeName = string.Format(@"{0}\{1}", GetApplicationDirectory(), "GaldaLor.Synergy.exe");

            return GetAssemblyVersion(mainExeName);
        }

        public Version GetSynergyFrameworkVersion()
        {
            string frameworkExeName = string.Format(@"{0}\{1}", GetApplicationDirectory(), "GaldaLor.Synergy.Program.dll");

            return GetAssemblyVersion(frameworkExeName);
        }

        /// <summary>
        /// Compares each loaded assembly's full Location with pathName using string.CompareTo,
        /// which is case-sensitive, so the path must match in case and form. Dynamic assemblies are
        /// skipped because they have no file location to compare.
        /// </summary>
        public bool IsAssemblyLoaded(string pathName)
        {
            bool isLoaded = false;

            foreach (Assembly a in Thread.GetDomain().GetAssemblies())
            {
                if (!a.IsDynamic && a.Location.CompareTo(pathName) == 0)
                {
                    isLoaded = true;
                    break;
                }
            }

            return isLoaded;
        }

        public bool IsFrameworkLoaded()
        {
            // Builds the same path as GetSynergyFrameworkVersion, so both look at one file.
            string frameworkExeName = string.Format(@"{0}\GaldaLor.Synergy.Program.dll", GetApplicationDirectory());

            return IsAssemblyLoaded(frameworkExeName);
        }
    }
}
