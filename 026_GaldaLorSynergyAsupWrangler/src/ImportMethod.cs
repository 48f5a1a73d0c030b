/*
 * Names the three import sources: repository, file and system.
 */
namespace GaldaLor.Synergy.Asup.Wrangler
{
    public enum ImportMethod
    {
        ImportFromRepository,
        ImportFromFile,
        ImportFromSystem
    }
}
