/*
 * Contract for any component that exposes a settable EfficiencyEngine.
 */
using GaldaLor.Synergy.EfficiencyPlugin.Logic;

namespace GaldaLor.Synergy.EfficiencyPlugin.Interface
{
    public interface IConsumesEfficiencyEngine
    {
        EfficiencyEngine EfficiencyEngine { get; set; }
    }
}
