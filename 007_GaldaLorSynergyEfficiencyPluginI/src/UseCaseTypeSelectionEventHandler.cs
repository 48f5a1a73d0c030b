/*
 * Delegate signature matching the wizard's handler for a chosen use case type.
 */
using GaldaLor.Synergy.EfficiencyPlugin.Logic;

namespace GaldaLor.Synergy.EfficiencyPlugin.Interface
{
    public delegate void UseCaseTypeSelectionEventHandler(object sender, UseCaseTypeSelectionEventArgs args);
}
