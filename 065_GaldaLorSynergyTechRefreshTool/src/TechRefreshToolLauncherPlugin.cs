/*
 * Provides a launcher plugin that opens a fixed web address rather than showing a view of its own.
 * The host reads constant metadata from its getters (name, id, button and menu text, icons in five
 * sizes, category and order) and calls execute when the user chooses it. No field changes after
 * construction, so every call returns the same values.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Windows.Controls;

using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.Plugin.Interfaces;
using GaldaLor.Synergy.Resources;
using System.Windows.Media.Imaging;

namespace GaldaLor.Synergy.TechRefreshTool
{
    /// <summary>
    /// MEF exports the class under the IPlugin contract, which is how a host composing IPlugin
    /// parts finds it; IHaveExecuteMethod supplies the execute entry point.
    /// </summary>
    [Export(typeof(IPlugin))]
    public class TechRefreshToolLauncherPlugin : IPlugin, IHaveExecuteMethod
    {
        private const string TRTLauncherName = "Tech Refresh Tool Launcher";
        private const string TRTLauncherId = "GaldaLor.Synergy.TRTLauncher";
        private const string TRTButtonText = "Tech Refresh Tool";
        private const string TRTHelpUrl = null;
        private const string TRTSupportEmail = null;
        
        // URL
        private const string TechRefreshToolURL = @"https://techrefresh.example/";

        /// <summary>
        /// Returning null means the plugin has no embedded view, and all of its work happens in
        /// execute.
        /// </summary>
        public UserControl CreateView(ScenarioModel scenarioModel, IPluginContext owner, Project project, ScenarioMetadata scenarioMetadata)
        {
            return null;
        }

        public int Order
        {
            // int.MinValue plus 40 places the value near the bottom of the int range relative to
            // other plugins' Order values.
            get { return PluginHelper.ORDER_TRT; }
        }

        public BitmapImage JumboPluginBitmap
        {
            // The as cast yields null instead of throwing if the resource is not a BitmapImage,
            // and the other icon getters behave the same way.
            get { return PluginIcons.TRT128x128 as BitmapImage; }
        }

        public BitmapImage LargePluginIcon
        {
            get { return PluginIcons.TRT64x64 as BitmapImage; }
        }

        public BitmapImage MediumPluginBitmap
        {
            get { return PluginIcons.TRT48x48 as BitmapImage; }
        }

        public BitmapImage SmallPluginBitmap
        {
            get { return PluginIcons.TRT32x32 as BitmapImage; }
        }

        public BitmapImage TinyPluginBitmap
        {
            get { return PluginIcons.TRT16x16 as BitmapImage; }
        }

        public string ButtonText
        {
            get { return TRTButtonText; }
        }

        public IPluginCategory Category
        {
            get { return PluginHelper.ExternalTools; }
        }

        public string HelpUrl
        {
            get { return TRTHelpUrl; }
        }

        public string Id
        {
            get { return TRTLauncherId; }
        }

        public bool IsVisible()
        {
            return true;
        }

        public bool IsEnabled()
        {
            return true;
        }

        public string MenuText
        {
            // MenuText reuses ButtonText, so the menu entry and the toolbar button always show the
            // same label.
            get { return ButtonText; }
        }

        public string Name
        {
            get { return TRTLauncherName; }
        }

        public string SupportEmailAddress
        {
            get { return TRTSupportEmail; }
        }

        public ToolbarCloseButtons ToolbarCloseButtons
        {
            get { return ToolbarCloseButtons.CancelHelp; }
        }

        public Version Version
        {
            // No version is reported, so callers reading Version receive null.
            get { return null; }
        }

        public void execute()
        {
            // The argument is a URL, not an executable path, so the call depends on shell
            // execution to open it with the system's handler for web links.
            Process.Start(TechRefreshToolURL);
        }
    }
}
