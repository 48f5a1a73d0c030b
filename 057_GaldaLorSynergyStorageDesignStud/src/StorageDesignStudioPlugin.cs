/*
 * Supplies a storage design plugin that MEF discovers through its IPlugin export, with fixed
 * metadata, icons and toolbar settings. CreateView refuses a scenario containing an E-series
 * platform by showing a message and returning null. Otherwise it builds an SDSMainView and has
 * SDSBehaviorFactory give it a view model and load shared resources. When an owner is supplied,
 * the owner is told of plugin use after undo-state changes, but only while the view is loaded.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using GaldaLor.Synergy.Plugin.Interfaces;
using System.Windows.Media.Imaging;
using System.ComponentModel.Composition;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Data;
using System.Windows;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;

namespace GaldaLor.Synergy.StorageDesignStudio
{
    /// <summary>
    /// Binds a main view to a fresh view model for its scenario.
    /// </summary>
    public class SDSBehaviorFactory
    {
        /// <summary>
        /// Static, so every call overwrites it and it holds only the plugin passed most recently.
        /// </summary>
        private static StorageDesignStudioPlugin sdsPlugin;

        /// <summary>
        /// Despite its name it returns nothing: it sets the view's DataContext to a new
        /// SDSMainViewModel and then loads resources into the running Application.
        /// </summary>
        public static void WireAndReturnView(SDSMainView mainView, StorageDesignStudioPlugin myPlugin, ScenarioModel scenarioModel)
        {
            sdsPlugin = myPlugin;

            var ViewModel = new Interface.ViewModel.SDSMainViewModel(scenarioModel);
            mainView.DataContext = ViewModel;

            ResourceDictionaryStufferForSDS5.LoadSDS5Resources(Application.Current);
        }
    }


    /// <summary>
    /// MEF composition finds this class through the IPlugin export, not by direct construction.
    /// </summary>
    [Export(typeof(IPlugin))]
    public class StorageDesignStudioPlugin : IPlugin
    {
        public string Id { get { return "GaldaLor.Synergy.StorageDesignStudio.5"; } }

        public string Name { get { return "Storage Design Studio"; } }
        /// <summary>
        /// The newline splits the button caption into "Storage" over "Design Studio".
        /// </summary>
        public string ButtonText { get { return string.Format("Storage{0}Design Studio", Environment.NewLine); } }

        // the Major, Minor, and Build are the major and minor versions of the plugin as a whole.
        public Version Version { get { return new Version(0, 0, 0, 0); } }
        int IPlugin.Order { get { return PluginHelper.ORDER_SDS; } } //Int32.MinValue + 20  that means, will be near to the front. 

        public IPluginCategory Category { get { return PluginHelper.CapacityModeling; } }

        public string MenuText { get { return Name; } }

        public string HelpUrl { get { return String.Empty; } }

        public string SupportEmailAddress { get { return String.Empty; } }

        public bool IsVisible() { return true; }

        public bool IsEnabled() { return true; }

        /// <summary>
        /// Each icon getter returns null if the resource is not a BitmapImage, because of the as
        /// cast.
        /// </summary>
        public BitmapImage JumboPluginBitmap { get { return Resources.PluginIcons.SDS128x128 as BitmapImage; } }
        public BitmapImage LargePluginIcon { get { return Resources.PluginIcons.SDS64x64 as BitmapImage; } }
        public BitmapImage MediumPluginBitmap { get { return Resources.PluginIcons.SDS48x48 as BitmapImage; } }
        public BitmapImage SmallPluginBitmap { get { return Resources.PluginIcons.SDS32x32 as BitmapImage; } }
        public BitmapImage TinyPluginBitmap { get { return Resources.PluginIcons.SDS16x16 as BitmapImage; } }

        public UserControl CreateView(ScenarioModel scenarioModel, IPluginContext owner, Project project, ScenarioMetadata scenarioMetadata)
        {
            // A storage system with no known bound platform never blocks opening; only a known
            // E-series platform does.
            if (scenarioModel.StorageSystems.Any(sys => sys.BoundPlatformIfKnown != null && sys.BoundPlatformIfKnown.PlatformModelRow.IsESeries()))
            {
                System.Windows.MessageBox.Show("E-series is only supported in Storage Workbench. This scenario can not be opened in SDS.", "Unsupported Configuration");
                return null;
            }

            SDSMainView mainView = new SDSMainView();
            SDSBehaviorFactory.WireAndReturnView(mainView, this, scenarioModel);

            // Undo-driven usage reporting is wired only when both the scenario and the owner are
            // present.
            if (scenarioModel != null && owner != null)
            {
                IProvideUndo undoProvider = scenarioModel.UndoProvider;
                // The handler is attached while the view is loaded and removed when it unloads.
                System.ComponentModel.PropertyChangedEventHandler undoHandler = (s, e) =>
                {
                    // Only these two undo-provider properties trigger a report, so an undo or redo
                    // click is reported along with ordinary edits.
                    if ("HasChangesToUndo".Equals(e.PropertyName) || "DescriptionOfMostRecentChange".Equals(e.PropertyName))
                    {
                        // bug 177101 - need to send update when report when changes are only things done via undo/redo buttons.
                        owner.PluginUsed(scenarioModel.GetMetricsSystemsCompositionDataString());
                    }
                };
                mainView.Loaded += (s, e) =>
                {
                    // Removing before adding keeps a single subscription even if Loaded fires
                    // again, since removing an unattached delegate does nothing.
                    undoProvider.PropertyChanged -= undoHandler;
                    undoProvider.PropertyChanged += undoHandler;
                };
                // After unloading, undo changes are no longer reported until the view loads again.
                mainView.Unloaded += (s, e) => undoProvider.PropertyChanged -= undoHandler;
            }

            return mainView;
        }

        public ToolbarCloseButtons ToolbarCloseButtons { get { return ToolbarCloseButtons.CloseSubWindow; } }
    }
}
