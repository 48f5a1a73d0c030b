/*
 * Provides the importer as an IPlugin exported through MEF, so a composition container importing
 * IPlugin can find it; IsEnabled and IsVisible both return true. CreateView passes this instance
 * to ImporterForm, whose constructor for this type selects ParseToScenarioModel. Accepted ASUP
 * results are therefore kept as a ScenarioModel, and their objects are moved into the open
 * scenario when the owner raises AddSystems.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using GaldaLor.Synergy.Asup.Wrangler;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Portability;
using GaldaLor.Synergy.Model.Translation;
using GaldaLor.Synergy.MyPortfolio.Interface.Utility;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Plugin.Interfaces;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.Resources;
using System.Windows.Forms;

namespace com.galdalor.pelnevan.synergy.plugins.importer
{
    /// <summary>
    /// ImporterPluginForSDS5 plugin is a part of SDS 5.1 release.
    /// The plugin uses a new dispatcher and helps to parse/load selected ASUP files.
    /// """Name""" was chosen strictly to avoid conflict with the existing and potential namings from COM APIs.
    /// </summary>
    [Export(typeof(IPlugin))]
    public class ImporterPluginForSDS5 : IPlugin
    {
        public string ButtonText
        {
            get { return "Importer"; }
        }

        /// <summary>
        /// This explicit interface member can only be read through IPlugin. It uses the same
        /// PluginHelper.ORDER_IMPORTER value as ImporterPlugin, so the two entries report the same
        /// order.
        /// </summary>
        int IPlugin.Order
        {
            get
            {
                return PluginHelper.ORDER_IMPORTER;
            }
        }

        public IPluginCategory Category
        {
            get { return PluginHelper.Import; }
        }

        /// <summary>
        /// Returns the WinForms form inside a LegacyPluginView with the system window brush as
        /// background, so it can sit in a WPF-hosted panel.
        /// </summary>
        public System.Windows.Controls.UserControl CreateView(ScenarioModel scenarioModel, IPluginContext owner, Project project, ScenarioMetadata scenarioMetadata)
        {
            ImporterForm plugin = new ImporterForm(this, scenarioModel, owner);
            // This call must follow the constructor, because InitializeComponent runs inside
            // LoadForm. Only after that is the new ASUP control given its parser type and
            // SearchEnabled, which is true only in the Web framework context.
            plugin.LoadForm();//Call after SystemGroupPlugin constructor...
            return new LegacyPluginView(plugin) { Background = System.Windows.SystemColors.WindowBrush };
        }

        public string HelpUrl
        {
            get { return string.Empty; }
        }

        public string Id
        {
            // This id differs from the one ImporterPlugin returns.
            get { return "com.galdalor.pelnevan.synergy.plugins.importerforsds5"; }
        }

        public bool IsEnabled()
        {
            return true;
        }

        public bool IsVisible()
        {
            return true;
        }

        public BitmapImage JumboPluginBitmap
        {
            // The 64x64 image serves the jumbo and large sizes, and the 32x32 image serves medium
            // and small. Each "as" cast gives null if the resource is not a BitmapImage.
            get { return PluginIcons.Importer64x64 as BitmapImage; }
        }

        public BitmapImage LargePluginIcon
        {
            get { return PluginIcons.Importer64x64 as BitmapImage; }
        }

        public BitmapImage MediumPluginBitmap
        {
            get { return PluginIcons.Importer32x32 as BitmapImage; }
        }

        public BitmapImage SmallPluginBitmap
        {
            get { return PluginIcons.Importer32x32 as BitmapImage; }
        }

        public BitmapImage TinyPluginBitmap
        {
            get { return PluginIcons.Importer16x16 as BitmapImage; }
        }
 
        public string MenuText
        {
            get { return "Importer"; }
        }

        public string Name
        {
            get { return "Importer"; }
        }

        private const string PluginURL = @"http://synergy.example/";
        public string SupportEmailAddress
        {
            get { return string.Empty; }
        }

        public Version Version
        {
            get { return new Version(0,0,0,0); }
        }

        public ToolbarCloseButtons ToolbarCloseButtons
        {
            get { return PluginConstants.DefaultNoCloseButtons; }
        }
    }
}
