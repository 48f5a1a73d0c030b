/*
 * Exposes the Storage Workbench to the host as a MEF-exported IPlugin: fixed identity, labels,
 * ordering, category and icons, plus a view factory. CreateView first rejects scenarios containing
 * a storage system with no known platform. Otherwise it builds the workspace view, reports usage
 * whenever the scenario's undo state changes while the view is loaded, and hands the view to
 * StorageWorkBenchBehaviorFactory for settings and view-model wiring. A second check for
 * end-of-availability platforms and drives is defined but not called by CreateView.
 */
using System;
using System.Windows.Controls;
using System.ComponentModel.Composition;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.MyPortfolio.Model;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.Plugin.Interfaces;
using GaldaLor.Synergy.Resources;
using GaldaLor.Synergy.StorageWorkBench.View;
using System.Windows.Media.Imaging;
using System.Linq;
using System.Windows;

namespace GaldaLor.Synergy.StorageWorkBench
{
    /// <summary>
    /// The Export attribute lets MEF discover this class as an IPlugin implementation.
    /// </summary>
    [Export(typeof(IPlugin))]
    public class StorageWorkBenchPlugin : IPlugin
    {
        #region IPlugin Members

        public string Id
        {
            get { return "GaldaLor.Synergy.StorageWorkBench"; }
        }

        public string Name
        {
            get { return "Storage Workbench";  }
        }

        public string ButtonText
        {
            // The line break splits the button label across two lines.
            get { return "Storage" + Environment.NewLine + "WorkBench"; }
        }

        public Version Version
        {
            get { return new Version(0, 0, 0, 0); }
        }

        /// <summary>
        /// Explicit interface implementation, so Order is only reachable through an IPlugin
        /// reference.
        /// </summary>
        int IPlugin.Order
        {
            get { return PluginHelper.ORDER_SWB; }
        }

        public IPluginCategory Category
        {
            get { return PluginHelper.CapacityModeling; }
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
            // Each icon getter uses `as`, so it returns null if the resource is not a BitmapImage.
            get { return PluginIcons.SWB128x128 as BitmapImage; }
        }

        public System.Windows.Media.Imaging.BitmapImage LargePluginIcon
        {
            get { return PluginIcons.SWB64x64 as BitmapImage; }
        }

        public System.Windows.Media.Imaging.BitmapImage MediumPluginBitmap
        {
            get { return PluginIcons.SWB48x48 as BitmapImage; }
        }

        public System.Windows.Media.Imaging.BitmapImage SmallPluginBitmap
        {
            get { return PluginIcons.SWB32x32 as BitmapImage; }
        }

        public System.Windows.Media.Imaging.BitmapImage TinyPluginBitmap
        {
            get { return PluginIcons.SWB16x16 as BitmapImage; }
        }

        public System.Windows.Controls.UserControl CreateView(ScenarioModel scenarioModel, IPluginContext owner, Project project, ScenarioMetadata scenarioMetadata)
        {
            // The message is shown and null is returned, so the caller receives no view for such a
            // scenario.
            if (!IsStorageSystemSupportedInSWB(scenarioModel))
            {
                MessageBox.Show("Scenario can not be opened in Storage WorkBench since it has invalid Storage System configuration", "Invalid Configuration");
                return null;
            }
            SWBWorkspaceView mainView = new SWBWorkspaceView();
            if (null != scenarioModel && null != owner)
            {
                // Usage is reported each time the undo state flips, i.e. whenever the scenario
                // gains or loses undoable changes. The handler is attached while the view is
                // loaded and removed when it unloads.
                var undoProvider = scenarioModel.UndoProvider;
                // The handler sends the scenario's composition data to the owner each time
                // HasChangesToUndo is raised, in either direction.
                System.ComponentModel.PropertyChangedEventHandler undoHandler = (s, e) =>
                {
                    if (("HasChangesToUndo").Equals(e.PropertyName))
                    {
                        owner.PluginUsed(scenarioModel.GetMetricsSystemsCompositionDataString());
                    }
                };
                mainView.Loaded += (s, e) =>
                {
                    // Removing before adding keeps exactly one subscription when Loaded fires
                    // again after a reload; removing a handler that is not attached does nothing.
                    undoProvider.PropertyChanged -= undoHandler;
                    undoProvider.PropertyChanged += undoHandler;
                };
                // Detaching on Unloaded stops usage reports while the view is not in the visual
                // tree.
                mainView.Unloaded += (s, e) => undoProvider.PropertyChanged -= undoHandler;
            }

            // Runs even when owner or scenarioModel is null; in that case the undo handler above
            // is simply not attached.
            StorageWorkBenchBehaviorFactory.WireAndReturnView(mainView, this, scenarioModel, owner);

            return mainView;
        }

        /// <summary>
        /// Checks if every storage system of the scenario has a known platform.
        /// </summary>
        private bool IsStorageSystemSupportedInSWB(ScenarioModel scenarioModel)
        {
            // ToList takes a snapshot before iterating; a scenario with no storage systems passes
            // the check.
            foreach (StorageSystem sys in scenarioModel.StorageSystems.ToList())
            {
                if (sys.BoundPlatformIfKnown == null)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks if the Scenario is supported by SWB.
        /// </summary>
        private bool IsScenarioSupportedInSWB(ScenarioModel scenarioModel)
        {
            foreach (StorageSystem sys in scenarioModel.StorageSystems.ToList())
            {
                // A system whose platform is past its known end of availability makes the whole
                // scenario unsupported.
                if (ExtendsPlatformModelRow.IsPastKnownEndOfAvailability(sys.BoundPlatformIfKnown.PlatformModelRow))
                {
                        return false;
                }
                if (sys.AllDrives != null)
                {
                    // Each drive is cast to PhysicalDrive; drives with no known physical model are
                    // skipped, and the rest are checked for end of availability.
                    var drives = sys.AllDrives.Where(d => ((PhysicalDrive)d).PhysicalModelIfKnown != null && ExtendsDriveRow.IsPastKnownEndOfAvailability(((PhysicalDrive)d).PhysicalModelIfKnown));
                    // Count enumerates every matching drive, so one expired drive is enough to
                    // return false.
                    if (drives.Count()>0)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public Plugin.Interfaces.ToolbarCloseButtons ToolbarCloseButtons
        {
            // Tells the host which close-button style to show on this plugin's toolbar.
            get { return ToolbarCloseButtons.CloseCloseButton; }
        }

        #endregion
    }
}
