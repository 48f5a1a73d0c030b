/*
 * Builds the rows of a port-to-stack mapping list for one card-holding object and keeps them
 * current as the storage model changes. Subclasses supply the row set, the title and the lookup
 * from a stack and port to a channel name. Each row is filled by `AssignMappedStackIfFound`,
 * either from the stacks' channel mappings or by following a cable to a bridge or controller.
 * Drops onto an empty row build a mapper that links the port to a shelf module or bridge port, and
 * `UnMapStack` clears the link. Weak listeners on stack channel mappings and on cables touching
 * this object rebuild the rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Specialized;
using System.ComponentModel;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using Telerik.Windows.Controls.DragDrop;
using System.Windows;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    /// <summary>
    /// Base class for the port stack mapping list view models
    /// </summary>
    [AutoNotifyPropertyChanged]
    public abstract partial class StackMappingListViewModeBase : IWeakEventListener
    {
        #region Class Members

        /// <summary>
        /// Source of the primary and partner controller port list view models that are handed to
        /// every mapper built here.
        /// </summary>
        private readonly ShelfMappingViewModel parentViewModel;
        /// <summary>
        /// Live index of model members that pass `CableIsAttachedToPortsOnMe`; its
        /// collection-change notifications trigger a rebuild of the rows.
        /// </summary>
        private readonly IndexOf<BelongsToScenario> myCables;
        protected readonly StorageSystem System;
        protected readonly IHaveCards IHaveCards;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for StackMappingListViewModelBase
        /// </summary>
        /// <param name="storageSystem"></param>
        public StackMappingListViewModeBase(ShelfMappingViewModel parent, StorageSystem storageSystem, IHaveCards objectHaveCards)
        {
            parentViewModel = parent;
            System = storageSystem;
            DragCommand = new ComposableCommand(param => Drag(param));
            DropCommand = new ComposableCommand(param => Drop(param));
            UnMapStackCommand = new ComposableCommand(param => UnMapStack(param));
            IHaveCards = objectHaveCards;
            // `IHaveCards` is assigned above this line because the filter compares cable ends
            // against it.
            myCables = System.Model.DeriveIndex<BelongsToScenario>(CableIsAttachedToPortsOnMe, this);
            HookUpListeners();
        }

        private void HookUpListeners()
        {
            // Only stacks present at construction are subscribed, because `ToList` takes a
            // snapshot of the current stacks.
            System.Stacks.ToList().ForEach(c => PropertyChangedEventManager.AddListener(c, this, "AllChannelMappings"));
            CollectionChangedEventManager.AddListener(myCables, this);
        }

        /// <summary>
        /// Accepts only cables with both ends connected where at least one end's controller is this
        /// view model's card holder.
        /// </summary>
        protected bool CableIsAttachedToPortsOnMe(BelongsToScenario member)
        {
            Cable c = member as Cable;
            return c != null && c.Head != null && c.Tail != null &&
                   (c.Head.Controller == IHaveCards || c.Tail.Controller == IHaveCards);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Port stack mapping rows - notification raised when object is updated
        /// </summary>
        [AutoNotifyProperty]
        public Collection<PortStackMappingDetails> PortStackMappingDetails { get; set; }

        /// <summary>
        /// Title for the ListView heading
        /// </summary>
        [Abstract]
        public abstract string PortMappingTitle { get; }

        /// <summary> Abstract init for Port Stack Mappings </summary>
        protected abstract void InitializePortStackMappingDetails();

        #endregion

        #region UnMap

        /// <summary>
        /// Command that unmaps a stack from a port.
        /// </summary>
        [AutoNotifyProperty]
        public ComposableCommand UnMapStackCommand { get; private set; }

        /// <summary>
        /// The port is cast to `PhysicalBlockPort`, so any other port kind gives a row with no
        /// `MappedPort`.
        /// </summary>
        protected PortStackMappingDetails MakePortStackMappingDetails(PhysicalPortBase port)
        {
            PortStackMappingDetails portStackMappingDetails = new PortStackMappingDetails(port as PhysicalBlockPort);
            AssignMappedStackIfFound(portStackMappingDetails);
            return portStackMappingDetails;
        }

        /// <summary>
        /// Fills the row's `MappedToStack`, `MappedTo`, `Module` and `PortDescription` fields. A
        /// stack whose channel mappings contain the port comes first; otherwise the port's cable is
        /// followed to the device at the far end. If nothing is found, the row's fields are left
        /// unchanged.
        /// </summary>
        protected void AssignMappedStackIfFound(PortStackMappingDetails portStackMappingDetails)
        {
            PhysicalBlockPort port = portStackMappingDetails.MappedPort;
            IEnumerable<Stack> stacks = System.Stacks.Where(s => s.AllChannelMappings.Values.Contains(port));
            // `Single` throws if more than one stack maps the same port, so at most one mapping
            // per port is expected.
            if (stacks.Count() > 0)
            {
                portStackMappingDetails.MappedToStack = stacks.Single();
                portStackMappingDetails.MappedTo = stacks.Single().Name;
                // The subclass returns a channel name such as "ChannelAOut", which
                // `AssignModuleAndPortDescription` turns into display text.
                string channelMapped = FindStackModuleMappedToPort(stacks.Single(), portStackMappingDetails.MappedPort);
                AssignModuleAndPortDescription(channelMapped, portStackMappingDetails);
            }
            else
            {
                // This branch handles a port that no stack maps directly, where the stack may
                // still be reached through a cabled bridge.
                PhysicalPortBase portCabledWithMe = port.GetPortCabledWithMe();
                if (portCabledWithMe != null)
                {
                    Bridge attachedBridge = portCabledWithMe.Controller as Bridge;
                    if (attachedBridge != null)
                    {
                        Stack stack = attachedBridge.FindStackBridgeAttachedTo();
                        portStackMappingDetails.MappedToStack = stack;
                        // A bridge not attached to any stack gives an empty `MappedTo`, so the row
                        // still counts as empty for drops.
                        portStackMappingDetails.MappedTo = stack != null ? stack.Name : string.Empty;
                        portStackMappingDetails.Module = attachedBridge.Name;
                        portStackMappingDetails.PortDescription = portCabledWithMe.Name;
                    }
                    else
                    {
                        Controller attachedController = portCabledWithMe.Controller as Controller;
                        if (attachedController != null)
                        {
                            // Only the controller name and remote port are shown here;
                            // `MappedToStack` and `Module` keep their previous values.
                            portStackMappingDetails.MappedTo = attachedController.Name;
                            portStackMappingDetails.PortDescription = portCabledWithMe.Name;
                        }
                    }

                }
            }
        }

        protected abstract string FindStackModuleMappedToPort(Stack stack, PhysicalBlockPort physicalBlockPort);

        /// <summary>
        /// The mapper receives the module's own stack together with the module details, so a single
        /// member of a stack can be mapped.
        /// </summary>
        protected MapStackModuleWithPort MapStackModuleWithPort(ShelfModuleDetails shelfModuleDetails,
            PortStackMappingDetails portStackMappingDetails)
        {
            // Get Stack, allow individual member of a Stack
            MapStackModuleWithPort stackToPortMapper = new MapStackModuleWithPort(shelfModuleDetails.Stack,
                shelfModuleDetails, portStackMappingDetails);
            SetPortListViewModel(stackToPortMapper);
            return stackToPortMapper;
        }

        protected MapBridgePortWithPort MapBridgeWithPort(PhysicalBlockPort bridgePort, PortStackMappingDetails portStackMappingDetails)
        {
            // Assumes the dragged port's controller is a `Bridge` and uses the stack that bridge
            // is attached to.
            Stack stack = (bridgePort.Controller as Bridge).FindStackBridgeAttachedTo();
            MapBridgePortWithPort stackToPortMapper = new MapBridgePortWithPort(stack, bridgePort, portStackMappingDetails);
            SetPortListViewModel(stackToPortMapper);
            return stackToPortMapper;
        }

        /// <summary>
        /// Gives the mapper the parent's shared port lists so it works against the same controller
        /// port views the parent shows.
        /// </summary>
        private void SetPortListViewModel(MapStackWithPort mapper)
        {
            mapper.PrimaryControllerPortsListViewModel = parentViewModel.PrimaryControllerPortsListViewModel;
            mapper.PartnerControllerPortsListViewModel = parentViewModel.PartnerControllerPortsListViewModel;
        }

        #endregion

        #region Drag and Drop

        [AutoNotifyProperty]
        public ComposableCommand DragCommand { get; private set; } 
 
        protected void Drag(object param)
        {
            DragDropParameter dragDropParameter = param as DragDropParameter;
            IEnumerable<object> draggedObjects = dragDropParameter.DraggedItem as IEnumerable<object>;

            if (dragDropParameter.DragStatus == DragStatus.DropComplete && draggedObjects != null)
            {
                Type draggedType = draggedObjects.FirstOrDefault().GetType();
            }
        }

        [AutoNotifyProperty]
        public ComposableCommand DropCommand { get; private set; } 

        /// <summary>
        /// Acts only once a drop is complete and only on an empty `PortStackMappingDetails` target.
        /// A dragged shelf module maps the module to the port, and a dragged block port maps the
        /// bridge to the port. Only the first dragged item is used.
        /// </summary>
        protected void Drop(object parameter)
        {
            DragDropParameter dragDropParameter = parameter as DragDropParameter;
            IEnumerable<object> draggedObjects = dragDropParameter.DraggedItem as IEnumerable<object>;
            if (dragDropParameter.DragStatus == DragStatus.DropComplete)
            {
                Object draggedObject = draggedObjects.FirstOrDefault();
                if (dragDropParameter.DroppedItem is PortStackMappingDetails)
                {
                    PortStackMappingDetails dropPortDetails = dragDropParameter.DroppedItem as PortStackMappingDetails;
                    // Allow only empty destination
                    if (!string.IsNullOrEmpty(dropPortDetails.MappedTo)) return;
                    if (draggedObject is ShelfModuleDetails)
                    {
                        ShelfModuleDetails shelfModuleDetails = draggedObject as ShelfModuleDetails;
                        MapStackModuleWithPort stackToPortMapper = MapStackModuleWithPort(shelfModuleDetails, dropPortDetails);
                        // The mapper is only built up to this point; `Map` is what changes the
                        // model.
                        stackToPortMapper.Map();
                    }
                    else if (draggedObject is PhysicalBlockPort)
                    {
                        PhysicalBlockPort bridgePort = draggedObject as PhysicalBlockPort;
                        MapBridgePortWithPort stackToPortMapper = MapBridgeWithPort(bridgePort, dropPortDetails);
                        stackToPortMapper.Map();
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Clears each of the stack's four channel slots that hold this row's port. Each slot is
        /// checked on its own, so a port held in two slots is cleared from both. The port is then
        /// unmapped through `CableBuilder` even when the row has no stack, as for controller-cabled
        /// rows.
        /// </summary>
        protected void UnMapStack(object parameter)
        {
            PortStackMappingDetails mappingDetails = parameter as PortStackMappingDetails;
            if (mappingDetails != null)
            {
                Stack mappedToStack = mappingDetails.MappedToStack;
                if (mappedToStack != null)
                {
                    if (mappingDetails.MappedPort == mappedToStack.ChannelAIn)
                    {
                        mappedToStack.ChannelAIn = null;
                    }
                    if (mappingDetails.MappedPort == mappedToStack.ChannelAOut)
                    {
                        mappedToStack.ChannelAOut = null;
                    }
                    if (mappingDetails.MappedPort == mappedToStack.ChannelBIn)
                    {
                        mappedToStack.ChannelBIn = null;
                    }
                    if (mappingDetails.MappedPort == mappedToStack.ChannelBOut)
                    {
                        mappedToStack.ChannelBOut = null;
                    }
                }
                // The model is cast to `ScenarioModel`, so this call expects the system to belong
                // to a scenario model.
                CableBuilder cableBuilder = new CableBuilder((ScenarioModel)System.Model);
                cableBuilder.UnMapPort(mappingDetails.MappedPort);
            }
        }

        /// <summary>
        /// Display stack module to grid columns
        /// </summary>
        private void AssignModuleAndPortDescription(string stackModule, PortStackMappingDetails portStackMappingDetails)
        {
            // Example: "ChannelBOut" gives Module "B" and PortDescription "Out/Circle". Any other
            // value, including null, leaves both fields untouched.
            switch (stackModule)
            {
                case "ChannelAIn":
                    portStackMappingDetails.Module = "A";
                    portStackMappingDetails.PortDescription = "In/Square";
                    break;

                case "ChannelAOut":
                    portStackMappingDetails.Module = "A";
                    portStackMappingDetails.PortDescription = "Out/Circle";
                    break;

                case "ChannelBIn":
                    portStackMappingDetails.Module = "B";
                    portStackMappingDetails.PortDescription = "In/Square";
                    break;

                case "ChannelBOut":
                    portStackMappingDetails.Module = "B";
                    portStackMappingDetails.PortDescription = "Out/Circle";
                    break;

                default:
                    break;
            }
        }

        #region Weak Event Listener Implementation

        /// <summary>
        /// A "Name" property change only refreshes the title. Any other property change, such as a
        /// stack's "AllChannelMappings", or any change to the cable index rebuilds the rows and
        /// raises their change notification. The method always returns true, so the weak event
        /// manager treats every event as handled.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (managerType == typeof(PropertyChangedEventManager) &&
                ((PropertyChangedEventArgs)e).PropertyName == "Name")
            {
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("PortMappingTitle");
            }
            else if (managerType == typeof(PropertyChangedEventManager) ||
                     managerType == typeof(CollectionChangedEventManager))
            {
                // The rows are rebuilt first so that the notification raised next carries the new
                // collection.
                InitializePortStackMappingDetails();
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("PortStackMappingDetails");
            }
            return true;
        }

        #endregion

    }
}
