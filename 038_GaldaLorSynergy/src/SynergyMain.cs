/*
 * Entry point. It catches exceptions only when no debugger is attached and checks for the required
 * .NET Framework installation. If the check passes, it starts the single-instance host with the
 * command-line arguments; otherwise it shows an error dialog.
 */
using System;

namespace GaldaLor.Synergy
{
    public class SynergyMain {

        /// <summary>
        /// Windows Forms and WPF UI require a single-threaded apartment on the main thread.
        /// </summary>
        [STAThread()]
        internal static void Main(string[] args)
        {

            bool catchUnhandledExceptions = SynergyShouldCatchAndHandleAllUnhandledExceptions();

            // With a debugger attached, exceptions propagate so the debugger stops on them.
            if (catchUnhandledExceptions)
            {

                try
                {
                    LaunchSynergy(catchUnhandledExceptions, args);
                }
                catch (Exception ex)
                {
                    global::GaldaLor.Synergy.BootStrap.SupportUtil.Instance.HandleException(ex, false, true, false);
                }

            }
            else
            {
                LaunchSynergy(catchUnhandledExceptions, args);
            }

        }

        private static bool SynergyShouldCatchAndHandleAllUnhandledExceptions()
        {
            return !System.Diagnostics.Debugger.IsAttached;
        }

        private static void LaunchSynergy(bool catchUnhandledExceptions, string[] args)
        {
            var dotNetChecker = new DotNetRuntimeChecker("v4.0.30319");

            // FullFrameworkFilesFound evaluates IsMatchingVersionInstalled again internally, so
            // the registry is read twice.
            if (dotNetChecker.IsMatchingVersionInstalled && dotNetChecker.FullFrameworkFilesFound)
            {
                // Stops HTTP requests sent through ServicePointManager-managed connections from
                // using the Expect: 100-continue handshake.
                global::System.Net.ServicePointManager.Expect100Continue = false;

                var app = new ComposesAndRunsApplication(catchUnhandledExceptions);
                // Blocks until the application exits; args are passed on as its command line.
                app.Run(args);
            }
            else
            {
                string message = string.Format("An error occurred while loading GaldaLor Synergy." +
                    "{0}{0}Microsoft .NET Framework 4 (Full) was not found." +
                    "{0}{0}Please install Microsoft .NET Framework 4 (Full), then try running GaldaLor Synergy again." +
                    "{0}{0}If the problem persists, please contact GaldaLor Synergy Customer Support.", Environment.NewLine);

                System.Windows.MessageBox.Show(message, "GaldaLor Synergy", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }
    }
}
