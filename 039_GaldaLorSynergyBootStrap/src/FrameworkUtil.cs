/*
 * Finds the framework assembly next to the application, loads it and creates its single
 * ISynergyFramework implementation, caching the instance after the first successful load. It also
 * works out the web server address from the command line, resolving a host name to an IP string.
 * One shared FrameworkUtil is handed out through Instance.
 */
using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.IO;

namespace GaldaLor.Synergy.BootStrap
{
    public class FrameworkUtil
    {
        private const string SynergyWebFqdn = "appweb.example";
        private const string SynergyWebStaging = "203.0.113.58";
        private const string SynergyWebStagingArg = "-stageSynergyWeb";
        public string SynergyWebIp
        {
            get 
            {
                // The choice runs in order: text appended to the staging switch, then the staging
                // constant when the switch is bare, then the default host name.
                string commandlineArg = BootCommon.GetInfoAppendedToCommandLineArg(SynergyWebStagingArg);
                string commandlineArgValue = !String.IsNullOrEmpty(commandlineArg)
                    ? commandlineArg
                    : BootCommon.HasCommandLineArg(SynergyWebStagingArg)
                        ? SynergyWebStaging
                        : SynergyWebFqdn;
                try
                {
                    IPAddress address;
                    // An IP literal is returned unchanged, while a name is resolved through DNS
                    // and its first address returned. If the lookup fails or finds no addresses,
                    // the name itself comes back.
                    if (IPAddress.TryParse(commandlineArgValue, out address))
                    {
                        return commandlineArgValue;
                    }
                    IPHostEntry host = Dns.GetHostEntry(commandlineArgValue);
                    return host.AddressList.First().ToString();
                }
                catch (Exception)
                {
                    return commandlineArgValue;
                }
            }
        }

        private FrameworkUtil() { }

        private static FrameworkUtil instance = null;
        private static System.Object objLock = new System.Object();

        public static FrameworkUtil Instance
        {
            get
            {
                lock (objLock)
                {
                    if (instance == null)
                    {
                        instance = new FrameworkUtil();
                    }
                    return instance;
                }
            }
        }

        private ISynergyFramework framework;
        /// <summary>
        /// A null result is not cached, so each access after a failed load tries again; access is
        /// not locked.
        /// </summary>
        public ISynergyFramework Framework
        {
            get
            {
                if (framework == null)
                {
                    framework = GetSynergyFramework();
                }
                
                return framework; 
            }
        }

        private ISynergyFramework GetSynergyFramework()
        {
            string syntergyFrameworkfileName = "GaldaLor.Synergy.Program.dll";

            string applicationDirectory = AssemblyUtil.Instance.GetApplicationDirectory();

            string frameworkModulePath = Path.Combine(applicationDirectory, syntergyFrameworkfileName);
            // LoadFrom loads the assembly by full path, so the file must sit in the application
            // directory.
            Assembly assemblyeee = Assembly.LoadFrom(frameworkModulePath);

            if (assemblyeee != null)
            {
                // Picks the one concrete type that implements the interface, matched by full name.
                // No match gives null, and more than one makes SingleOrDefault throw.
                Type foundType =
                    assemblyeee.GetTypes().Where(assemblyType =>
                            assemblyType.GetInterface(typeof(ISynergyFramework).FullName) != null &&
                                !assemblyType.IsAbstract
                            ).SingleOrDefault();

                if (foundType != null)
                {
                    // Needs a public parameterless constructor; the type check keeps a missing or
                    // mismatched object from being returned.
                    object ooo = assemblyeee.CreateInstance(foundType.FullName, false);
                    if (ooo is ISynergyFramework)
                    {
                        return (ISynergyFramework)ooo;
                    }
                }
            }

            return null;

        }
    }
}
