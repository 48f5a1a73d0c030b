/*
 * Reads the process command line and the Windows identity to decide how the bootstrapper runs, and
 * starts other programs with elevation. Switches are matched in three ways: whole-argument
 * equality in HasCommandLineArg, a prefix match that returns the remainder in
 * GetInfoAppendedToCommandLineArg, and the case-insensitive prefix test in IsCommandLineParam.
 * GetDevelopmentMode combines the main executable's version from AssemblyUtil with the last -dev
 * or -nodev switch. RunAsAdmin asks for elevation only when the current user is not already an
 * administrator.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Security.Principal;
using System.Windows;

namespace GaldaLor.Synergy.BootStrap
{
    public class BootCommon
    {
        public BootCommon() { }
        private static BootCommon instance = null;
        private static System.Object objLock = new System.Object();

        public static BootCommon Instance
        {
            get
            {
                lock (objLock)
                {
                    if (instance == null)
                    {
                        instance = new BootCommon();
                    }
                    return instance;
                }
            }
        }
        
        /// <summary>
        /// The main executable's version that, on its own, switches development mode on.
        /// </summary>
        private static Version developmentVersion = new Version("2.0.0.5");

        /// <summary>
        /// Order has no effect, since IsCommandLineParam tests every entry.
        /// </summary>
        static string[] commandLineParams = { "-dev", "-nodev", "-trace", "-testupdates", "-stageSynergyWeb" };
        public static string[] CommandLineParams
        {
            get { return commandLineParams; }
        }

        /// <summary>
        /// True for a switch the code reads, not a file: one of CommandLineParams, ignoring case, at
        /// the start of the argument, since "-stageSynergyWeb" carries its address appended.
        /// </summary>
        public static bool IsCommandLineParam(string arg)
        {
            return commandLineParams.Any(param => arg.StartsWith(param, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Checks the current Windows user against the built-in Administrators role.
        /// </summary>
        public bool HaveAdminRights()
        {
            bool isAdmin = false;

            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            if (identity != null)
            {
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                if (principal != null)
                {
                    isAdmin = principal.IsInRole(WindowsBuiltInRole.Administrator);
                }
            }

            return isAdmin;
        }

        public const string TraceFlag = "-trace";
        /// <summary>
        /// Exact, case-sensitive match against each argument, including the program path at index
        /// 0; "-TRACE" does not match "-trace".
        /// </summary>
        public static bool HasCommandLineArg(string arg)
        {
            var commandLineArgs = Environment.GetCommandLineArgs();
            var hasCommandLineArg =  commandLineArgs == null
                    ? false
                    : commandLineArgs.Contains(arg);
            return hasCommandLineArg;
        }

        /// <summary>
        /// Returns the rest of the first argument that begins with prefix, case-sensitive: prefix
        /// "-stageSynergyWeb" with argument "-stageSynergyWebhost" gives "host". A bare switch
        /// gives "" and no match gives null.
        /// </summary>
        public static string GetInfoAppendedToCommandLineArg(string prefix)
        {
            var commandLineArgs = Environment.GetCommandLineArgs();
            if (commandLineArgs == null || string.IsNullOrEmpty(prefix))
            {
                return null;
            }
            var selectedArg = commandLineArgs
              .Where(a => a.StartsWith(prefix))
              .Select(a => a.Substring(prefix.Length))
              .FirstOrDefault();

            return selectedArg;
        }

        public bool GetDevelopmentMode()
        {
            bool isDevelopmentMode = false;

            Version synergyVersion = AssemblyUtil.Instance.GetSynergyVersion();
            if (synergyVersion.CompareTo(developmentVersion) == 0)
            {
                isDevelopmentMode = true;
            }

            string[] args = Environment.GetCommandLineArgs();

            // Later switches override earlier ones and the version check: "-dev -nodev" ends
            // false, while "-nodev -dev" ends true.
            foreach (string arg in args)
            {
                string lowerArg = arg.ToLower();

                if (lowerArg.CompareTo("-dev") == 0)
                {
                    isDevelopmentMode = true;
                }
                else if (lowerArg.CompareTo("-nodev") == 0)
                {
                    isDevelopmentMode = false;
                }
            }

            return isDevelopmentMode;
        }

        // Run as Administratory with optional args
        public bool RunAsAdmin(string fileName)
        {
            return RunAsAdmin(fileName, null, -1);
        }

        /// <summary>
        /// waitToComplete is in milliseconds; zero or less returns right after starting. The result
        /// is true once the process has started, even if the wait times out before it exits.
        /// </summary>
        public bool RunAsAdmin(string fileName, string args, int waitToComplete)
        {
            bool  ranProcess = false;

            try
            {
                using (Process p = new Process())
                {
                    p.StartInfo.FileName = fileName;
                    // The runas verb raises an elevation prompt; an administrator's child process
                    // already inherits the rights, so the verb is left off.
                    if (!HaveAdminRights())
                    {
                        p.StartInfo.Verb = "runas";
                    }
                    if (args != null)
                    {
                        p.StartInfo.Arguments = args;
                    }

                    // A failed start, including a refused elevation prompt, throws and lands in
                    // the catch, leaving the result false.
                    p.Start();
                    if (waitToComplete > 0)
                    {
                        p.WaitForExit(waitToComplete);
                    }
                    ranProcess = true;
                }
            }
            catch
            {
                // silently fail because it may very well have been cancelled by the user
            }

            return ranProcess;
        }

    }
}
