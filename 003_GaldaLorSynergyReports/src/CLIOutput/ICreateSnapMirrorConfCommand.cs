/*
 * Contract whose single method turns a Controller into a command string; what the string contains
 * is left to each implementation.
 */
using System.Diagnostics.CodeAnalysis;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Reports.CLIOutput
{
    public interface ICreateSnapMirrorConfCommand
    {
        string BuildCommand(Controller controller);
    }
}
