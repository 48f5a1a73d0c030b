/*
 * Edits the selected disk shelf and stack. Setting Shelf moves the drive-collection handler to the
 * new shelf, rebuilds the supported drive configurations and asks the DriveGroupsViewModel from
 * MakeDriveGroupsViewModel to refresh its proxies. Setting Stack rebuilds the ATTO bridge editors
 * and registers weak listeners on the stack's four channel properties, and any change to those
 * properties rebuilds the bridges again. Dispose releases the drive groups view model and detaches
 * the shelf handler.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using GaldaLor.Synergy.Core.Aspects;
using System.Collections.Generic;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using GaldaLor.Synergy.Core.Interfaces;
using System.Windows.Threading;
using static GaldaLor.Synergy.Data.DM;
using System.ComponentModel;
using GaldaLor.Synergy.Common;


namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
        /// <summary>
        /// ViewModel for the editing of the currently selected DiskShelf
        /// </summary>
    [AutoNotifyPropertyChanged]
    public class StackSummaryAndShelfEditor : DiskShelvesViewModelBase, IDisposable, IWeakEventListener
    {
        private readonly ScenarioModel scenarioModel;

        private Shelf shelf;
        private Stack stack;

        /// <summary>
        /// Assigned only by MakeDriveGroupsViewModel, so until the view asks for it NotifyProxies
        /// does nothing.
        /// </summary>
        private DriveGroupsViewModel driveGroupsViewModel;

        /// <summary>
        /// All the different drive configurations this shelf supports
        /// </summary>
        public ObservableCollection<ShelfConfigProxy> AvailableDriveSelections {get; private set;}
        /// <summary>
        /// Built once in the constructor over scenarioModel.StorageSystems, with each system
        /// wrapped by CreateShelfPortReport.
        /// </summary>
        public IEnumerable<StorageSystemPortReportProxy> StorageSystemShelfPorts { get; private set; }
        /// <summary>
        /// Holds a deferred LINQ Select, so each enumeration, including the Any call in
        /// ATTOBridgeVisible, constructs new ATTOBridgeEditor objects.
        /// </summary>
        public IEnumerable<ATTOBridgeEditor> ATTOBridges { get; private set; }

        public DriveGroupsViewModel MakeDriveGroupsViewModel()
        {
            driveGroupsViewModel = new DriveGroupsViewModel(this);
            return driveGroupsViewModel;
        }

        public StackSummaryAndShelfEditor(ScenarioModel scenarioModel)
        {
            this.scenarioModel = scenarioModel;
            ObjectTitle = null;
            StorageSystemShelfPorts = CreateShelfPortReports();
        }

        private IEnumerable<StorageSystemPortReportProxy> CreateShelfPortReports()
        {
            return new ConvertedObservableCollection<StorageSystem, StorageSystemPortReportProxy>(scenarioModel.StorageSystems, CreateShelfPortReport);
        }

        private static StorageSystemPortReportProxy CreateShelfPortReport(StorageSystem system)
        {
            return new StorageSystemPortReportProxy(system);
        }

        public Visibility IsShelfDetailsVisible
        {
            get
            {
                return shelf != null
                           ? Visibility.Visible
                           : Visibility.Collapsed;
            }
        }



        public bool IsStackSelected
        {
            get
            {
                return stack != null;
            }
        }

        public Visibility IsStackDetailsVisible
        {
            get
            {
                return IsStackSelected
                           ? Visibility.Visible
                           : Visibility.Collapsed;
            }
        }


        [AlsoNotifyForDerivedProperties(new string[] { "AvailableDriveSelections" })]
        public Shelf Shelf
        {
            get { return shelf; }
            set
            {
                // The handler must come off the old shelf before the field is overwritten, or the
                // old shelf would keep raising NotifyProxies into this editor.
                if (shelf != null)
                {
                    shelf.Drives.CollectionChanged -= ShelfDrivesChanged;
                }
                shelf = value;
                if(shelf != null)
                {
                    // Runs only for a non-null shelf, so clearing the shelf leaves the previous
                    // list in place while the notifications below still fire.
                    AvailableDriveSelections = GetShelfSupportedDrives();
                    // The handler is detached from the previous shelf before being attached to
                    // the new one, so each drive change gives a single NotifyProxies call.
                    shelf.Drives.CollectionChanged += ShelfDrivesChanged;
                    NotifyProxies();

                    OnPropertyChanged("Rack");
                    OnPropertyChanged("RackElevation");
                }
                
                OnPropertyChanged("Shelf");
                OnPropertyChanged("IsShelfDetailsVisible");
                OnPropertyChanged("AvailableDriveSelections");
            }

        }


        public Stack Stack
        {
            get { return stack; }

            set
            {
                // The field is assigned first because RefreshATTOBridge and AddListener both read
                // it rather than the incoming value.
                stack = value;

                RefreshATTOBridge();
                AddListener();

                OnPropertyChanged("Stack");
                OnPropertyChanged("IsStackSelected");
                OnPropertyChanged("IsStackDetailsVisible");
            }
        }

        public Visibility ATTOBridgeVisible
        {
            get
            {
                // Null (no stack) and an empty bridge list both collapse the bridge section.
                return ATTOBridges == null || !ATTOBridges.Any()
                           ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        private void ShelfDrivesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            NotifyProxies();
        }

        private void NotifyProxies()
        {
            if (driveGroupsViewModel != null)
            {
                driveGroupsViewModel.UpdateProxies();
            }
        }

        /// <summary>
        /// This is used to display the undo buttons and to actually perform the undo.
        /// </summary>
        public IProvideUndo UndoProvider
        {
            // With a shelf selected, the undo stack comes from the model that owns the shelf's
            // storage system, which is cast to ScenarioModel; otherwise the scenario passed to the
            // constructor is used.
            get { return shelf == null
                             ? scenarioModel.UndoProvider
                             : ((ScenarioModel)shelf.StorageSystem.Model).UndoProvider; }
        }

        #region shelf drive configuration methods
        /// <summary>
        /// Sets the shelf to the list that aligns with the supported drives of the selected shelf model.
        /// (Specifically does not try to preserve which index is selected)
        /// </summary>
        public ObservableCollection<ShelfConfigProxy> GetShelfSupportedDrives()
        {
            //Must check for null because ShelfModel could be null even if the Shelf is not null during construction of the shelf and the conifguration
            if (shelf != null && shelf.ShelfModelIfKnown != null)
            {
                // Pairs every drive model the shelf supports with the shelf's own model, giving
                // one selectable configuration per drive model.
                var newAvail = shelf.FindSupportedDriveModels().Select(d => new ShelfConfigProxy(d, shelf.ShelfModelIfKnown));
                return new ObservableCollection<ShelfConfigProxy>(newAvail);
            }
            // Returns null when there is no shelf or its model is not yet known, which the Shelf
            // setter never hits because it only calls this for a non-null shelf.
            return null;
        }
        #endregion shelf drive configuration methods

        public override UserControl CreateView()
        {
            return new StackSummaryAndShelfEditorView();
        }

        #region dispose

        /// <summary>
        /// Dispose can be called with no drive groups view model or shelf; each release is guarded
        /// by its own null check.
        /// </summary>
        public void Dispose()
        {
            if(driveGroupsViewModel != null)
            {
                driveGroupsViewModel.Dispose();
                driveGroupsViewModel = null;
            }
            if (shelf != null)
            {
                shelf.Drives.CollectionChanged -= ShelfDrivesChanged;
            }
            
        }

        #endregion


        /// <summary>
        /// Reads the stack field, so a null stack clears the bridges and still raises both
        /// notifications, hiding the bridge section.
        /// </summary>
        private void RefreshATTOBridge()
        {
            if (stack != null)
            {
                ATTOBridges =
                    stack.FindBridgeUsedByStack().Select(b => new ATTOBridgeEditor(b, stack));
            }
            else
            {
                ATTOBridges = null;
            }

            OnPropertyChanged("ATTOBridges");
            OnPropertyChanged("ATTOBridgeVisible");
        }

        private void AddListener()
        {
            if (stack != null)
            {
                // PropertyChangedEventManager keeps only a weak reference to this editor, so the
                // stack does not keep it alive; each name restricts the callback to that one
                // property.
                PropertyChangedEventManager.AddListener(stack, this, "ChannelAIn");
                PropertyChangedEventManager.AddListener(stack, this, "ChannelBIn");
                PropertyChangedEventManager.AddListener(stack, this, "ChannelAOut");
                PropertyChangedEventManager.AddListener(stack, this, "ChannelBOut");
            }
        }

        /// <summary>
        /// Any of the four channel property changes lands here and rebuilds the bridge editors;
        /// returning true tells the weak event manager the event was handled.
        /// </summary>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            RefreshATTOBridge();
            return true;
        }
    }
}
