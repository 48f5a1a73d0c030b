using System;
using System.Linq;
using System.ComponentModel.Composition;
using com.galdalor.pelnevan.synergy.pluginAPI;
using System.Windows.Forms;
using System.Drawing;

using GaldaLor.Synergy.Asup.Wrangler;
using GaldaLor.Synergy.Asup.Fetch;
using GaldaLor.Synergy.Asup.Parsing;
using System.IO.Compression;

namespace com.galdalor.pelnevan.synergy.plugins.importer
{
    /// <summary>
    /// AsupViewerPlugin from Importer is a part of SDS 5.1 release
    /// The plugin helps to view selected ASUP files by Drag and Drop operation
    /// """Name""" was chosen strictly to avoid conflict with the existing and potential namings from COM APIs.
    /// </summary>
    public class AsupViewerPlugin : SynergyPlugin
    {

        public override Bitmap getCommandLinkBitmap()
        {
            return Properties.Resources.LargeIcon32x32;
        }

        public override SynergyPluginCategory getCommandLinkCategory()
        {
            return SynergyPluginCategory.BeforeUsingPelnevan;
        }

        public override Type getFormType()
        {
            return typeof(AsupViewerForm);
        }

        public override Bitmap getMenuItemBitmap()
        {
            return Properties.Resources.SmallIcon;
        }

        public override String getPluginId()
        {
            return "com.galdalor.pelnevan.synergy.plugins.asupviewer";
        }

        public override String getPluginName()
        {
            return @"Asup Viewer";
        }

        /// <summary>
        /// The viewer is only shown in development mode and only when the framework is running in
        /// its web context; otherwise it stays hidden.
        /// </summary>
        public override Boolean isPluginVisible()
        {
            return (isFrameworkInDevelopmentMode()
                && getFrameworkContext().Equals(ISynergyPluginOwner.FrameworkContext.Web));
        }

        private const string PluginURL = @"http://synergy.example/";

        /// <summary>
        /// This returns the same site constant that the importer plugins declare.
        /// </summary>
        public override String getPluginWebsite()
        {
            return PluginURL;
        }
    }
}
