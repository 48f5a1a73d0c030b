/*
 * Declares one handler whose signature matches WPF's dispatcher unhandled-exception event.
 */
using System;
using System.Windows.Threading;

namespace GaldaLor.Synergy.BootStrap
{
    public interface IHandleApplicationErrors
    {
        void ProcessUnhandledException(Object sender, DispatcherUnhandledExceptionEventArgs e);
    }
}
