/*
 * Contract whose single method turns a Controller into a command string; what the string contains
 * depends on the implementation.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Reports.CLIOutput
{
    public interface ICreateFilerCommand
    {
        string BuildCommand(Controller controller);
    }
}
