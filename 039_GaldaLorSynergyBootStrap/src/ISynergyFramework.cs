/*
 * Declares three void operations: one taking codes and data, one a file name, one nothing.
 */
namespace GaldaLor.Synergy.BootStrap
{
    public interface ISynergyFramework
    {
        void LogMetrics(string id, int code, int subCode, string data);

        void ImportFile(string fileName);

        void CheckForScenarioBackup();
    }
}
