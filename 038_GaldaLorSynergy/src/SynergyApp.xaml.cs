/*
 * Defines the WPF application object that works with the composed handlers. It lets the event
 * handler bind itself to the application and records the file to import. When asked to, it also
 * routes unhandled dispatcher exceptions to the error handler.
 */
using System;

namespace GaldaLor.Synergy
{
    [global::System.ComponentModel.Composition.Export(typeof(SynergyApp))]
    public partial class SynergyApp : System.Windows.Application
    {

        private GaldaLor.Synergy.BootStrap.IHandleApplicationEvents eventHandler;
        private GaldaLor.Synergy.BootStrap.IHandleApplicationErrors errorHandler;

        public SynergyApp(GaldaLor.Synergy.BootStrap.IHandleApplicationEvents eventHandler,
                          GaldaLor.Synergy.BootStrap.IHandleApplicationErrors errorHandler,
                          bool catchUnhandledExceptions, string fileName)
        {
            this.errorHandler = errorHandler;

            // When false, no handler is attached, and unhandled dispatcher exceptions are left to
            // WPF.
            if (catchUnhandledExceptions)
            {
                this.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(this.Application_DispatcherUnhandledException);
            }

            this.eventHandler = eventHandler;
            // BindEvents runs before FileName is assigned.
            this.eventHandler.BindEvents(this);
            this.eventHandler.FileName = fileName;
        }

        private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            if (errorHandler != null)
            {
                // Exceptions whose throwing method is named VerifyNotClosing return here without
                // reaching the error handler.
                if (e.Exception != null && e.Exception.TargetSite != null && e.Exception.TargetSite.Name.Equals("VerifyNotClosing"))
                {
                    return;
                }

                errorHandler.ProcessUnhandledException(sender, e);
            }
        }
    }
}
