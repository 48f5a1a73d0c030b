/*
 * Hosts the program in the Visual Basic single-instance application model. On first launch it runs
 * an update check, composes the imported event and error handlers into this object, and starts a
 * WPF application with them and a file name taken from the command line. A later launch is routed
 * back to this instance, which activates the window through the event handler and imports any file
 * named on the new command line. OnStartup returns false, so the base class skips its own run step
 * once the WPF application's blocking Run returns.
 */
using System;
using System.Linq;

namespace GaldaLor.Synergy
{
    public class ComposesAndRunsApplication : Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase
    {

        /// <summary>
        /// Filled only by ComposeParts in OnStartup and null until then, so OnStartupNextInstance
        /// depends on startup having composed this object.
        /// </summary>
        [global::System.ComponentModel.Composition.Import(typeof(GaldaLor.Synergy.BootStrap.IHandleApplicationEvents))]
        private GaldaLor.Synergy.BootStrap.IHandleApplicationEvents eventHandler;
        [global::System.ComponentModel.Composition.Import(typeof(GaldaLor.Synergy.BootStrap.IHandleApplicationErrors))]
        private GaldaLor.Synergy.BootStrap.IHandleApplicationErrors errorHandler;
        private bool catchUnhandledExceptions;

        public ComposesAndRunsApplication(bool catchUnhandledExceptions)
        {
            this.catchUnhandledExceptions = catchUnhandledExceptions;
            // Later launches hand their arguments to this process through OnStartupNextInstance
            // instead of starting a second copy.
            IsSingleInstance = true;
        }

        protected override bool OnStartup(Microsoft.VisualBasic.ApplicationServices.StartupEventArgs eventArgs)
        {
            var checkForUpdatesView = new GaldaLor.Synergy.BootStrap.View.CheckForUpdatesView();
            bool continueAppStartupAfterUpdateCheck = checkForUpdatesView.CheckForUpdates();

            // When the update check returns false, nothing is composed and startup ends.
            if (continueAppStartupAfterUpdateCheck)
            {
                var synergyPartsComposer = new BootStrap.SynergyPartsComposer();
                // Must run before SynergyApp is built, because that constructor reads both
                // imported fields.
                synergyPartsComposer.ComposeParts(this);
                var synApp = new SynergyApp(this.eventHandler, this.errorHandler, this.catchUnhandledExceptions, GetFilenameToImportFromCommandLine(eventArgs));
                synApp.Run();
            }
            return false;
        }

        /// <summary>
        /// Returns the first argument that is none of the known switches (BootCommon.IsCommandLineParam),
        /// or an empty string when there are no arguments or all are switches.
        /// </summary>
        private string GetFilenameToImportFromCommandLine(Microsoft.VisualBasic.ApplicationServices.StartupEventArgs eventArgs)
        {
            string fileName = string.Empty;
            // For example, if the first argument is a known switch and the next two are files, the
            // second argument is returned.
            foreach (string filename in eventArgs.CommandLine)
            {
                bool isAValidParam = !BootStrap.BootCommon.IsCommandLineParam(filename);

                if (isAValidParam)
                {
                    fileName = filename;
                    break;
                }
            }

            return fileName;

        }

        protected override void OnStartupNextInstance(Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventArgs eventArgs)
        {
            base.OnStartupNextInstance(eventArgs);

            this.eventHandler.Activate();

            // LastOrDefault yields null when every argument is a switch, and then nothing is
            // imported; startup picks the first such argument, this picks the last.
            string fileName = eventArgs.CommandLine.LastOrDefault(arg => !BootStrap.BootCommon.IsCommandLineParam(arg));
            if (fileName != null)
            {
                // Only the last argument that is not a known switch is imported.
                GaldaLor.Synergy.BootStrap.FrameworkUtil.Instance.Framework.ImportFile(fileName);
            }
        }

    }
}
