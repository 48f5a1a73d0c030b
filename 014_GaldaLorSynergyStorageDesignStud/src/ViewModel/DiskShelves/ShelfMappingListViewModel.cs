/*
 * Drives a navigation pane that shows the shelf-to-port mapping state for whatever the user picks
 * in a tree of storage systems, stacks, shelf modules, bridges and bridge ports. Setting
 * SelectedItem resolves the pick to a storage system and stack, switches the editor to a
 * ShelfMappingViewModel built for that target, and then calls RefreshViewContent.
 * RefreshViewContent raises change notifications for the computed description properties, which
 * have no setters of their own. A drop of a PortStackMappingDetails onto a shelf module or a
 * bridge port builds a mapper that shares the editor's controller port lists, runs it and
 * refreshes. The PropertyChanged subscription follows selectedStack, so channel edits on that
 * stack refresh the pane.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using Telerik.Windows.Controls.DragDrop;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    [AutoNotifyPropertyChanged]
    public class ShelfMappingListViewModel : BaseNavigationViewModel
    {
        #region Xaml Binding Properties definition

        readonly ScenarioModel scenarioModel;
        readonly IControlOverallNavigation parentViewModel;
        // selectedItem is used to track the current item selected in the tree 
        object selectedItem;
        StorageSystem selectedStorageSystem;
        Stack selectedStack;
        /// <summary>
        /// Editor currently shown. It is also the source of the port list view models handed to
        /// every mapper, so drops rely on a selection having created it first.
        /// </summary>
        ShelfMappingViewModel shelfMappingViewModel;

        /// <summary>
        /// Changing IsExpanded also announces MappingStatusSectionVisibility, which is derived from
        /// it.
        /// </summary>
        [AlsoNotifyForDerivedProperties("MappingStatusSectionVisibility")]
        public bool IsExpanded { get; set; }

        /// <summary>
        /// Inverse of IsExpanded: true gives Collapsed, false gives Visible.
        /// </summary>
        public Visibility MappingStatusSectionVisibility
        {
            get
            {
                if (IsExpanded) return Visibility.Collapsed;
                else return Visibility.Visible;
            }
        }

        public ComposableCommand DropCommand { get; private set; }
        public ComposableCommand DragCommand { get; set; }

        /// <summary>
        /// The setter resolves any supported tree node to a storage system and/or stack and opens
        /// the matching editor.
        /// </summary>
        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                // A null selection is ignored, so the previous selection, editor and subscription
                // stay as they were.
                if (value != null)
                {
                    // Unsubscribe before selectedStack may be replaced, or the old stack would
                    // keep triggering refreshes.
                    if (selectedStack != null)
                        selectedStack.PropertyChanged -= OnStackPropertyChange;

                    // Reset the flags. RefreshViewContent sets them again only if a storage system
                    // or stack was resolved, and clears IsExpanded when a stack exists.
                    IsStorageSystemSelected = false;
                    IsStackSelected = Visibility.Collapsed;
                    IsExpanded = true;

                    // A storage system clears the stack, and its editor covers the whole system.
                    if (value is StorageSystem)
                    {
                        selectedStorageSystem = value as StorageSystem;
                        selectedStack = null;
                        shelfMappingViewModel = new ShelfMappingViewModel(selectedStorageSystem);
                    }
                    else
                    {
                        if (value is Stack)
                        {
                            selectedStorageSystem = (value as Stack).StorageSystem;
                            selectedStack = value as Stack;
                        }
                        else if (value is ShelfModuleDetails)
                        {
                            selectedStorageSystem = (value as ShelfModuleDetails).Stack.StorageSystem;
                            selectedStack = (value as ShelfModuleDetails).Stack;
                        }
                        else if (value is PhysicalBlockPort)
                        {
                            // For a bridge port only the stack is resolved; selectedStorageSystem
                            // keeps its previous value.
                            var bridge = (value as PhysicalBlockPort).Controller as Bridge;
                            selectedStack = bridge.FindStackBridgeAttachedTo();
                        }
                        else if (value is Bridge) selectedStack = (value as Bridge).FindStackBridgeAttachedTo();

                        // When no stack was resolved, shelfMappingViewModel still holds the
                        // previous editor, and that editor is switched to again.
                        if (selectedStack != null)
                            shelfMappingViewModel = new ShelfMappingViewModel(selectedStack);
                    }

                    SwitchToEditor(shelfMappingViewModel, false, null);

                    // Stored after the editor switch and before the refresh, so the refreshed
                    // properties see the new selection state.
                    selectedItem = value;
                    RefreshViewContent();

                    // Subscribe to the newly resolved stack, or resubscribe to the same one when
                    // it did not change.
                    if (selectedStack != null)
                        selectedStack.PropertyChanged += OnStackPropertyChange;
                }
            }
        }

        public StorageSystem SelectedStorageSystem
        {
            get { return selectedStorageSystem; }
            set { selectedStorageSystem = value; }
        }

        /// <summary>
        /// Checked in priority order: the bridges the stack uses, then the switches in a fabric
        /// MetroCluster, then the system name. For example, bridges named b1 and b2 give "b1/b2".
        /// </summary>
        public string StackTargetDescription
        {
            get
            {
                if (selectedStorageSystem != null)
                {
                    if (selectedStack != null && selectedStack.IsStackAttachedToBridge())
                        return string.Join("/", selectedStack.FindBridgeUsedByStack().Select(b => b.Name));

                    if (selectedStorageSystem.IsFabricMetroCluster() && selectedStack != null && selectedStack.Shelves.Any())
                    {
                        // Only switches at the same site as the stack's first shelf are listed;
                        // the Any() check above keeps First() from failing.
                        IEnumerable<Switch> switches = selectedStorageSystem.Switches.Where(s =>
                            s.Site == selectedStack.Shelves.First().Site);
                        return string.Join("/", switches.Select(s => s.Name));
                    }

                    return selectedStorageSystem.StorageSystemName;
                }

                return string.Empty;
            }
        }

        public string StackDescription
        {
            get { return selectedStack == null ? string.Empty : DescribesStacksAndShelvesAndDrives.GetDescription(selectedStack); }
        }

        public string ChannelAInDescription
        {
            get
            {
                return selectedStack == null || selectedStack.ChannelAIn == null
                    ? string.Empty
                    : selectedStack.ChannelAIn.Name;
            }
        }

        public string ChannelAOutDescription
        {
            get
            {
                return selectedStack == null || selectedStack.ChannelAOut == null
                    ? string.Empty
                    : selectedStack.ChannelAOut.Name;
            }
        }

        public string ChannelBInDescription
        {
            get
            {
                return selectedStack == null || selectedStack.ChannelBIn == null
                    ? string.Empty
                    : selectedStack.ChannelBIn.Name;
            }
        }

        public string ChannelBOutDescription
        {
            get
            {
                return selectedStack == null || selectedStack.ChannelBOut == null
                    ? string.Empty
                    : selectedStack.ChannelBOut.Name;
            }
        }

        /// <summary>
        /// Green only when all four channel ports are set. If any one of them is null, for example
        /// a missing ChannelBOut, the result is gray.
        /// </summary>
        public Brush MPHAFontColor
        {
            get
            {
                if (selectedStack != null &&
                    selectedStack.ChannelAIn != null &&
                    selectedStack.ChannelAOut != null &&
                    selectedStack.ChannelBIn != null &&
                    selectedStack.ChannelBOut != null)
                    return Brushes.Green;

                return Brushes.Gray;
            }
        }

        public ScenarioModel Model
        {
            get { return scenarioModel; }
        }

        /// <summary>
        /// Despite its name, this holds a Visibility and not a bool. It is used to show or hide the
        /// stack details section.
        /// </summary>
        public Visibility IsStackSelected { get; private set; }
        public bool IsStorageSystemSelected { get; private set; }

        public bool IsAutomatic { get; set; }

        public bool IsManual { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Initial state: nothing is selected, the stack section is collapsed and IsExpanded is
        /// true, so the mapping status section starts hidden.
        /// </summary>
        public ShelfMappingListViewModel(IControlOverallNavigation parentViewModel)
            : base(parentViewModel)
        {
            scenarioModel = parentViewModel.ScenarioModel;
            this.parentViewModel = parentViewModel;

            IsStackSelected = Visibility.Collapsed;

            IsManual = true;
            IsExpanded = true;

            DropCommand = new ComposableCommand(param => Drop(param));
            DragCommand = new ComposableCommand(param => Drag(param));
        }

        #endregion

        #region OverriddenMethods

        public override System.Windows.Controls.UserControl CreateView()
        {
            return new StackMappingSubNavigatorView();
        }

        #endregion

        #region Drag-Drop Methods

        /// <summary>
        /// Acts only on DropComplete, and only on the first dragged item. Other drag states, and a
        /// first item that is not a PortStackMappingDetails, do nothing.
        /// </summary>
        private void Drop(object parameter)
        {
            DragDropParameter dragDropParam = parameter as DragDropParameter;
            var draggedList = dragDropParam.DraggedItem as IEnumerable<object>;

            if (dragDropParam.DragStatus == DragStatus.DropComplete)
            {
                var listItems = draggedList.FirstOrDefault();
                var mapped = false;
                if (listItems is PortStackMappingDetails)
                {
                    var portStackMappingDetails = listItems as PortStackMappingDetails;
                    if (dragDropParam.DroppedItem is ShelfModuleDetails)
                    {
                        var shelfModuleDetails = dragDropParam.DroppedItem as ShelfModuleDetails;
                        // The dropped target decides the stack, so selectedStack is replaced here
                        // and its PropertyChanged subscription moves with it.
                        ReplaceSelectedStack(shelfModuleDetails.Stack);

                        var mapper = CreateInstanceOfMapStackModuleWithPort(shelfModuleDetails, portStackMappingDetails);
                        // On a shelf-module drop, the mapper's own result decides whether the view
                        // refreshes.
                        mapped = mapper.Map();
                    }
                    else if (dragDropParam.DroppedItem is PhysicalBlockPort)
                    {
                        var bridgePort = dragDropParam.DroppedItem as PhysicalBlockPort;
                        var bridge = bridgePort.Controller as Bridge;
                        // If the port's controller is not a Bridge, nothing is mapped and nothing
                        // is refreshed.
                        if (bridge != null)
                        {
                            ReplaceSelectedStack(bridge.FindStackBridgeAttachedTo());
                            if (selectedStack != null)
                            {
                                var mapper = CreateInstanceOfMapBridgePortWithPort(bridgePort, portStackMappingDetails);
                                // On a bridge-port drop, the Map() result is not checked; any drop
                                // that reaches this point counts as mapped.
                                mapper.Map();
                                mapped = true;
                            }
                        }
                    }

                    // The refresh is skipped when nothing was mapped, so the pane keeps showing
                    // the previous stack's values.
                    if (mapped)
                    {
                        RefreshViewContent();
                    }
                }

            }
        }

        /// <summary>
        /// Builds the mapper from selectedStack, so ReplaceSelectedStack must run before this call.
        /// </summary>
        private MapStackWithPort CreateInstanceOfMapStackModuleWithPort(ShelfModuleDetails shelfModuleDetails, 
            PortStackMappingDetails portStackMappingDetails)
        {
            var mapper = new MapStackModuleWithPort(selectedStack, shelfModuleDetails, portStackMappingDetails);
            SetPortListViewModel(mapper);
            return mapper;
        }

        private MapStackWithPort CreateInstanceOfMapBridgePortWithPort(PhysicalBlockPort bridgePort,
            PortStackMappingDetails portStackMappingDetails)
        {
            var mapper = new MapBridgePortWithPort(selectedStack, bridgePort, portStackMappingDetails);
            SetPortListViewModel(mapper);
            return mapper;
        }

        /// <summary>
        /// Passing the editor's existing lists means that changes made by the mapper show up in the
        /// editor that is already on screen. This requires shelfMappingViewModel to be non-null.
        /// </summary>
        private void SetPortListViewModel(MapStackWithPort mapper)
        {
            // reuse existing PortListViewModel instances
            mapper.PrimaryControllerPortsListViewModel = shelfMappingViewModel.PrimaryControllerPortsListViewModel;
            mapper.PartnerControllerPortsListViewModel = shelfMappingViewModel.PartnerControllerPortsListViewModel;
        }

        /// <summary>
        /// Moves the channel-change subscription to the new stack. A null stack simply leaves no
        /// subscription in place.
        /// </summary>
        private void ReplaceSelectedStack(Stack stack)
        {
            if (selectedStack != null)
                selectedStack.PropertyChanged -= OnStackPropertyChange;
            selectedStack = stack;
            if (selectedStack != null)
                selectedStack.PropertyChanged += OnStackPropertyChange;
        }

        private void Drag(object param)
        {

        }
        #endregion

        #region Miscellaneous (non DragDrop) Methods/Event Handlers

        /// <summary>
        /// Only the four channel properties affect what this pane shows; any other property change
        /// is ignored.
        /// </summary>
        private void OnStackPropertyChange( object sender, System.ComponentModel.PropertyChangedEventArgs e )
        {
            if ( e.PropertyName == "ChannelAIn" || e.PropertyName == "ChannelAOut" ||
                 e.PropertyName == "ChannelBIn" || e.PropertyName == "ChannelBOut" )
            {
                RefreshViewContent();
            }
        }

        /// <summary>
        /// The flags are only ever set to true here. Clearing them is left to the SelectedItem
        /// setter, so a drop keeps whatever flags were already set.
        /// </summary>
        void RefreshViewContent()
        {
            if (selectedStorageSystem != null)
                IsStorageSystemSelected = true;
            if (selectedStack != null)
            {
                IsStackSelected = Visibility.Visible;
                // Collapsing the tree shows the mapping status section, through
                // MappingStatusSectionVisibility.
                IsExpanded = false;
            }
            // These properties are computed from the selection fields, so they must be announced
            // explicitly for bindings to re-read them.
            OnPropertyChanged("SelectedStorageSystem");
            OnPropertyChanged("StackDescription");
            OnPropertyChanged("ChannelAInDescription");
            OnPropertyChanged("ChannelAOutDescription");
            OnPropertyChanged("ChannelBInDescription");
            OnPropertyChanged("ChannelBOutDescription");
            OnPropertyChanged("IsStorageSystemSelected");
            OnPropertyChanged("IsStackSelected");
            OnPropertyChanged("MPHAFontColor");
            OnPropertyChanged("StackTargetDescription");
        }
        #endregion
    }
}
