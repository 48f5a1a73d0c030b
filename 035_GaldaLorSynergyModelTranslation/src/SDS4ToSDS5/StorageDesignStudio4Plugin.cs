using System;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Plugin.Interfaces;

namespace GaldaLor.Synergy.Model.Translation.SDS4ToSDS5
{
    /// <summary>
    /// The Storage Design Studio 4 plug-in as the SDS4 to SDS5 translation knows it: the identity
    /// under which a scenario keeps the old plug-in's state. It is not exported, so it is never
    /// listed, shown or opened.
    /// </summary>
    public class StorageDesignStudio4Plugin : IPlugin
    {
        public string Id { get { return "com.galdalor.ngs.StorageDesignStudio"; } }

        public string Name { get { return "Storage Design Studio"; } }

        public Version Version { get { return new Version(4, 0, 0, 0); } }

        public int Order { get { return 0; } }

        public IPluginCategory Category { get { return null; } }

        public string ButtonText { get { return Name; } }

        public string MenuText { get { return Name; } }

        public string HelpUrl { get { return String.Empty; } }

        public string SupportEmailAddress { get { return String.Empty; } }

        public bool IsVisible() { return false; }

        public bool IsEnabled() { return false; }

        public UserControl CreateView(ScenarioModel scenarioModel, IPluginContext owner, Project project, ScenarioMetadata scenarioMetadata)
        {
            return null;
        }

        public BitmapImage JumboPluginBitmap { get { return null; } }
        public BitmapImage LargePluginIcon { get { return null; } }
        public BitmapImage MediumPluginBitmap { get { return null; } }
        public BitmapImage SmallPluginBitmap { get { return null; } }
        public BitmapImage TinyPluginBitmap { get { return null; } }

        public ToolbarCloseButtons ToolbarCloseButtons { get { return ToolbarCloseButtons.Close; } }
    }
}
