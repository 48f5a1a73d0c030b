using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;

namespace GaldaLor.Synergy.Plugin.Interfaces
{
    /// <summary>
    /// The IPlugin interface defines the contract between the plugin and Synergy Desktop's plugin
    /// management framework.
    /// </summary>
    public interface IPlugin
    {
        /// <summary>
        /// Returns a string that uniquely identifies the plugin; if null or
        /// empty string, the name of the plugin will be used. Plugins that
        /// support this method must return a value that does not change
        /// across Synergy Desktop sessions; the order returned from GetPlugins must not change
        /// across Synergy Desktop sessions.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Returns a string that identifies the plugin.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Returns the version of the plugin.
        /// </summary>
        Version Version { get; }

        /// <summary>
        /// Returns an integer that, compared to other plugins, orders the plugin.
        /// </summary>
        /// <remarks>
        /// Some examples may be...
        ///     -1 to indicate a plugin is to be considered at top of the list.
        ///      0 to indicate the plugin wants to be placed by itself with other sorting making the decision.
        ///     +1 relative to other plugins would indicate it wants to be placed at the top of that category just beyond a pinned item.
        /// </remarks>
        int Order { get; }

        /// <summary>
        /// The plugin category.
        /// </summary>
        IPluginCategory Category { get; }

        /// <summary>
        /// If the plugin is launched from a button, this is the text to be displayed for the button.
        /// </summary>
        string ButtonText { get; }

        /// <summary>
        /// If the plugin is launched from a menu,, this is the text to be displayed for the menu item.
        /// </summary>
        string MenuText { get; }

        /// <summary>
        /// This text URL links to the help page for this plugin.
        /// </summary>
        string HelpUrl { get; }

        /// <summary>
        /// This provides information to the user on how to report bugs.
        /// </summary>
        string SupportEmailAddress { get; }

        /// <summary>
        /// Returns a bool that indicates whether or not the plugin should be included...
        /// </summary>
        /// <returns>whether or not the plugin is to be included</returns>
        bool IsVisible();

        /// <summary>
        /// indicate if the control should be enabled on the toolbar or not.
        /// </summary>
        /// <returns></returns>
        bool IsEnabled();

        /// <summary>
        /// Creates an instance of the UserControl object for the plugin.
        /// </summary>
        /// <param name="scenarioModel">The ScenarioModel to which the plugin is attached.</param>
        /// <param name="owner">This gives the plugin a channel back into the Synergy Desktop framework.  Only the IPlugin object should be created with the owner as a parameter so the IPluginContext object should not be accessible to the plugin's UserControl.  This ensures the plugin can't abuse the framework's viral close operation.</param>
        /// <param name="project">This object conveys information about the project, e.g., whether or not the project is read-only.</param>
        /// <param name="scenarioMetadata">This object conveys information about the scenario, e.g., whether or not the scenario is read-only.</param>
        /// <returns>The UserControl object for the plugin.</returns>
        UserControl CreateView(ScenarioModel scenarioModel, IPluginContext owner, Project project, ScenarioMetadata scenarioMetadata);

        /// <summary>
        /// A large image.
        /// </summary>
        BitmapImage JumboPluginBitmap { get; }

        /// <summary>
        /// Right now the "large" icon is at 24 x 24.
        /// </summary>
        BitmapImage LargePluginIcon { get; }

        /// <summary>
        /// Medium icon at 16 x 16 pixels for menu displays of plugins.
        /// Refer to Synergy Desktop Plug-in SDK Specification.pdf for more information.
        /// </summary>
        BitmapImage MediumPluginBitmap { get; }

        /// <summary>
        /// Small image at 12 x 12 pixels for the toolstrip's buttons for displays of plugins.
        /// </summary>
        BitmapImage SmallPluginBitmap { get; }

        /// <summary>
        /// Tiny image at 8 x 8 pixels.
        /// </summary>
        BitmapImage TinyPluginBitmap { get; }

        /// <summary>
        /// Enumeration that declares that this Plugin intends to walk the AddSystems operation as a constrained wizard.
        /// Do not include this in the returned value in IsVisible if there are zero systems available.
        /// </summary>
        ToolbarCloseButtons ToolbarCloseButtons { get; }
    }
}
