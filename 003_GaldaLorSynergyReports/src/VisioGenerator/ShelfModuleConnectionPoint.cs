/*
 * Names two shelf module connection points for this generator: in-port 0 and out-port 1.
 */
namespace GaldaLor.Synergy.Reports.VisioGenerator
{
    public enum ShelfModuleConnectionPoint
    {
        InPort = 0,
        OutPort = 1
    }
}
