/*
 * Builds the plug-in details view over a new PluginDetailsViewModel fed by the given plugin
 * collector. It then shows that view in a new DialogBox with a fixed title and icon, passing the
 * caller's window as owner.
 */
using System.Windows;
using GaldaLor.Synergy.Common.Utility;
using GaldaLor.Synergy.MyPortfolio.Interface.View;
using GaldaLor.Synergy.MyPortfolio.Interface.ViewModel;
using GaldaLor.Synergy.Plugin;

namespace GaldaLor.Synergy.MyPortfolio.Interface.Utility
{
    /// <summary>
    /// Opens the plug-in details window from the About screen.
    /// </summary>
    public static class PluginDetailsWindowFactory
    {
        public static void ShowWindow(Window owner, ICollectPlugins pluginCollector)
        {
            var view = new PluginDetailsView { DataContext = new PluginDetailsViewModel(pluginCollector) };
            var dialog = new DialogBox();
            dialog.Show(view, "Tools Details - GaldaLor Synergy", GaldaLor.Synergy.Resources.Icons.GaldaLorIcon, owner, false);
        }
    }
}
