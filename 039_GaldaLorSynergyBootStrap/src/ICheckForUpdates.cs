/*
 * Declares a contract with one parameterless method that returns a boolean.
 */
namespace GaldaLor.Synergy.BootStrap
{
    public interface ICheckForUpdates
    {
        bool CheckForUpdates();
    }
}
