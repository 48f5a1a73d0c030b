/*
 * Provides an IPlugin entry for the importer. Its view is an ImporterForm that parses ASUP data
 * into a portable model, and both IsEnabled and IsVisible return false here. The other members
 * return fixed labels, an id, icons, an order and a category for the host to display.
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
    /// Between SDS 4.4 until SDS 5, Source Creator plugin was in pilot mode and didn't exposed from the initial release.
    /// """Name""" was chosen strictly to avoid conflict with the existing and potential namings from COM APIs.
    /// </summary>
    public class ImporterPlugin : IPlugin
    {
        public string ButtonText
        {
            get { return "Importer"; }
        }

        /// <summary>
        /// This is an explicit interface implementation, so Order can only be read through an
        /// IPlugin reference. The value is the same one ImporterPluginForSDS5 reports.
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
        /// Builds the WinForms ImporterForm with the constructor that takes an ImporterPlugin. That
        /// constructor selects ParseToPortableModel and subscribes to the owner's AddSystems event.
        /// The form is then wrapped in a LegacyPluginView so a WPF host can show it.
        /// </summary>
        public System.Windows.Controls.UserControl CreateView(ScenarioModel scenarioModel, IPluginContext owner, Project project, ScenarioMetadata scenarioMetadata)
        {
            ImporterForm plugin = new ImporterForm(this, scenarioModel, owner);
            // LoadForm must run before the form is used, because the constructor does not call
            // InitializeComponent. LoadForm creates the ASUP control and only then sets its
            // SearchEnabled flag and parser type.
            plugin.LoadForm();//Call after SystemGroupPlugin constructor...
            return new LegacyPluginView(plugin) { Background = System.Windows.SystemColors.WindowBrush };
        }

        public string HelpUrl
        {
            get { return string.Empty; }
        }

        public string Id
        {
            get { return "com.galdalor.pelnevan.synergy.plugins.importer"; }
        }

        public bool IsEnabled()
        {
            return false;
        }

        public bool IsVisible()
        {
            return false;
        }

        public BitmapImage JumboPluginBitmap
        {
            // The jumbo and large icons both use the 64x64 resource. The "as" cast yields null if
            // that resource is not a BitmapImage.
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
