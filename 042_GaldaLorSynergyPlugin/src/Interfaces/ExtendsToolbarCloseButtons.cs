/*
 * Maps the set of toolbar buttons a plugin requested to WPF visibility for a given button.
 */
using System.Windows;

namespace GaldaLor.Synergy.Plugin.Interfaces
{
    public static class ExtendsToolbarCloseButtons
    {
        public static Visibility CheckVisibility(this ToolbarCloseButtons buttonsRequestedByPlugin, ToolbarCloseButtons buttonsCheckedToDetermineVisibility)
        {
            // Any shared flag bit shows the button: Both (0x9) & Help (0x8) is nonzero, so
            // Visible; Both & CloseAndAddSystems (0x2) is 0, so Collapsed.
            return ((buttonsRequestedByPlugin & buttonsCheckedToDetermineVisibility) != 0) ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
