/*
 * Exposes the Quick Platform Selector to the host as an IPlugin exported through MEF. It reports
 * fixed metadata, toolbar buttons and icons to the host. CreateView records the host context and
 * scenario model, then builds a QPSView and lets QuickPlatformSelectorBehaviorFactory wire it. The
 * factory reads PluginOwner and ScenarioModel, so both must be set before it runs.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.Plugin.Interfaces;
using GaldaLor.Synergy.QuickPlatformSelector.View;
using GaldaLor.Synergy.Resources;
using com.galdalor.pelnevan.synergy.pluginAPI;
namespace GaldaLor.Synergy.QuickPlatformSelector
{
    [Export(typeof(IPlugin))]
    public class QuickPlatformSelectorPlugin : IPlugin
    {
        public IPluginContext PluginOwner { get; private set; }
        public ScenarioModel ScenarioModel { get; private set; }

        #region Metdata
        public string Id { get { return "GaldaLor.Synergy.QuickPlatformSelector"; } }
        string name = "Quick Platform Selector";
        public string Name { get { return name; } }
        public string ButtonText { get { return name; } }
        public Version Version { get { return new Version(0, 0, 0, 0); } }
        /// <summary>
        /// Explicit interface member that returns the smallest possible int as the plugin's order
        /// value.
        /// </summary>
        int IPlugin.Order { get { return Int32.MinValue; } }
        public IPluginCategory Category { get { return PluginHelper.CapacityModeling; } }
        public string MenuText { get { return Name; } }
        public string HelpUrl { get { return string.Empty; } }
        public string SupportEmailAddress { get { return string.Empty; } }

        public ToolbarCloseButtons ToolbarCloseButtons
        {
            // The flags are combined so the toolbar shows both Help and Close.
            get { return ToolbarCloseButtons.Help | ToolbarCloseButtons.Close; }
        }

        public bool IsVisible() { return true; }
        public bool IsEnabled() { return true; }
        #endregion

        #region Icons
        // It's largest comfortable resolution is 128x128.
        public BitmapImage JumboPluginBitmap { get { return PluginIcons.QPS128x128 as BitmapImage; } }
        // It's largest comfortable resolution is 64x64.
        public BitmapImage LargePluginIcon { get { return PluginIcons.QPS64x64 as BitmapImage; } }
        // It's largest comfortable resolution is 48x48.
        public BitmapImage MediumPluginBitmap { get { return PluginIcons.QPS48x48 as BitmapImage; } }
        // It's largest comfortable resolution is 32x32.
        public BitmapImage SmallPluginBitmap { get { return PluginIcons.QPS32x32 as BitmapImage; } }
        // It's largest comfortable resolution is 16x16.
        public BitmapImage TinyPluginBitmap { get { return PluginIcons.QPS16x16 as BitmapImage; } }
        #endregion

        /// <summary>
        /// Each call replaces PluginOwner and ScenarioModel and returns a new view, so both
        /// properties reflect the most recently created view.
        /// </summary>
        public UserControl CreateView(ScenarioModel scenarioModel, IPluginContext owner, Project project, ScenarioMetadata scenarioMetadata)
        {
            PluginOwner = owner;
            ScenarioModel = scenarioModel;
            var mainView = new QPSView();
            QuickPlatformSelectorBehaviorFactory.WireAndReturnView(mainView, this);
            return mainView;
        }
    }
}
