/*
 * Declares binding to a WPF Application, a parameterless activation call, and a write-only file
 * name.
 */
using System.Windows;

namespace GaldaLor.Synergy.BootStrap
{
    public interface IHandleApplicationEvents
    {

        void BindEvents(Application application);

        void Activate();

        string FileName
        {
            set;
        }
    }
}
