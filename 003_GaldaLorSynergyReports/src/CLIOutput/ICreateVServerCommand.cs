/*
 * Contract whose single method turns a Cluster into a command string.
 */
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Reports.CLIOutput
{
    public interface ICreateVServerCommand
    {
        string BuildCommand(Cluster cluster);
    }
}
