/*
 * Has the same shape as the other controller commands: one method that turns a Controller into a
 * command string, with content set by the implementation.
 */
using System.Diagnostics.CodeAnalysis;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Reports.CLIOutput
{
    public interface ICreateSnapMirrorInitCommand
    {
        string BuildCommand(Controller controller);
    }
}
