/*
 * Presents the Storage Efficiency Analyzer to the host as an IPlugin; the MEF Export attribute
 * lets the host's composition find it. Most members return fixed values: names, an Efficiency
 * category, icons from shared resources, and always visible and enabled. CreateView is the entry
 * point: it builds a fresh SEAView and hands it to SEABehaviorFactory for wiring before returning
 * it.
 */
using System;
using System.ComponentModel.Composition;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.Plugin.Interfaces;
using RSC=GaldaLor.Synergy.Resources;
using SED=System.Drawing;

using IT=GaldaLor.Synergy.Model.Things;

using SW=System.Windows;
using SWC=System.Windows.Controls;

namespace GaldaLor.Synergy.SEA.Plugin
{
    [Export(typeof(IPlugin))]
    public class SEAPlugin : IPlugin
    {

        /// <summary>
        /// pluginName serves as both Name and ButtonText, and MenuText reads Name, so all three
        /// show the same text.
        /// </summary>
        string pluginId = "GaldaLor.Synergy.SEA";
        string pluginName = "Storage Efficiency Analyzer";
        public string Id
        {
            get { return pluginId; }
        }

        public string Name
        {
            get { return pluginName; }
        }

        public string ButtonText
        {
            get { return pluginName; }
        }

        public System.Version Version
        {
            get { return new System.Version(0, 0, 0, 0); }
        }

        /// <summary>
        /// Implemented explicitly, so Order is reachable only through the IPlugin interface.
        /// </summary>
        int IPlugin.Order
        {
            get { return int.MinValue + 50; }
        }

        public IPluginCategory Category
        {
            get { return PluginHelper.Efficiency; }
        }

        public string MenuText
        {
            get { return Name; }
        }

        public string HelpUrl
        {
            get { return string.Empty; }
        }

        public string SupportEmailAddress
        {
            get { return string.Empty; }
        }

        public bool IsVisible()
        {
            return true;
        }

        public bool IsEnabled()
        {
            return true;
        }

        public System.Windows.Media.Imaging.BitmapImage JumboPluginBitmap
        {
            // Each icon getter casts the shared resource with as and returns null if the resource
            // is not a BitmapImage.
            get { return RSC.PluginIcons.SEA128x128 as System.Windows.Media.Imaging.BitmapImage; }
        }

        public System.Windows.Media.Imaging.BitmapImage LargePluginIcon
        {
            get { return RSC.PluginIcons.SEA64x64 as System.Windows.Media.Imaging.BitmapImage; }
        }

        public System.Windows.Media.Imaging.BitmapImage MediumPluginBitmap
        {
            get { return RSC.PluginIcons.SEA48x48 as System.Windows.Media.Imaging.BitmapImage; }
        }

        public System.Windows.Media.Imaging.BitmapImage SmallPluginBitmap
        {
            get { return RSC.PluginIcons.SEA32x32 as System.Windows.Media.Imaging.BitmapImage; }
        }

        public System.Windows.Media.Imaging.BitmapImage TinyPluginBitmap
        {
            get { return RSC.PluginIcons.SEA16x16 as System.Windows.Media.Imaging.BitmapImage; }
        }

        public SWC.UserControl CreateView(IT.ScenarioModel scenarioModel, IPluginContext owner, Project project, ScenarioMetadata scenarioMetadata)
        {
            // Every call creates a new view and new models, so each opened view has its own
            // SEAModel and storage system list. The factory's static properties then point at this
            // latest view.
            var view = new SEA.View.SEAView();
            SEABehaviorFactory.WireAndReturnView(view, this, scenarioModel, project, scenarioMetadata);
            return view;
        }

        public ToolbarCloseButtons ToolbarCloseButtons
        {
            get { return ToolbarCloseButtons.Always; }
        }
    }

}
