/*
 * Presents a storage controller's Fibre Channel ports next to the Fibre Channel ports of up to two
 * switches at the controller's site, so ports can be cabled by drag and drop and uncabled by
 * command. The constructor captures the controller's system, builds the switch query and
 * subscribes through weak event managers to the system's switch list and the controller's ports.
 * Collection changes arrive in ReceiveWeakEvent, which either raises a change notification at once
 * or starts one of three timers whose callbacks re-raise the notifications. Mapping and unmapping
 * go through PortMappingHelper inside an undo group.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Windows;
    
    using GaldaLor.Synergy.Core.Aspects;
    using GaldaLor.Synergy.Core.Interfaces;
    using GaldaLor.Synergy.Core.ModelSupport;
    using GaldaLor.Synergy.Core.ViewModelSupport;
    using GaldaLor.Synergy.Model.Things;
    using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

    using Telerik.Windows.Controls;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary;

    [AutoNotifyPropertyChanged]
    public partial class FMCSwitchPortMappingSubViewModel : IWeakEventListener
    {
        // actiontimer exists to prevent a flurry of refreshes due to swithc and port changes
        private readonly ActionTimer switchRefreshDelayTimer;
        private readonly ActionTimer switch1PortRefreshDelayTimer;
        private readonly ActionTimer switch2PortRefreshDelayTimer;

        private IProvideUndo undoProvider;

        private StorageSystem system;
        /// <summary>
        /// Holds a deferred LINQ query, not a snapshot, so each Any, Count or ElementAt call below
        /// re-enumerates the system's switches.
        /// </summary>
        private IEnumerable<Switch> fcswitches;

        private Controller controller;
        public Controller Controller
        {
            get
            {
                return this.controller;
            }

            private set
            {
                this.controller = value;
            }
        }

        /// <summary>
        /// First switch by name order among the filtered switches, or null when none match.
        /// </summary>
        public Switch FCSwitch1 
        { 
            get
            {
                return (!this.fcswitches.Any() ? null : this.fcswitches.ElementAt(0));
            }
        }

        /// <summary>
        /// Second switch by name order; null when zero or one switch matches, so a single-switch
        /// site shows only FCSwitch1.
        /// </summary>
        public Switch FCSwitch2 
        { 
            get
            {
                return (this.fcswitches.Count() <= 1 ? null : this.fcswitches.ElementAt(1));
            }
        }

        /// <summary>
        /// Builds a new list on each read, keeping only ports whose type has the FCVI flag; null
        /// when there is no first switch.
        /// </summary>
        public List<IPort> FCSwitch1Ports
        {
            get
            {
                if (this.FCSwitch1 != null)
                {
                    // Let's filter for just the FC ports, and let's sort them them, to make searching easier for the user.
                    List<IPort> listPorts = new List<IPort>(this.FCSwitch1.Ports.DeriveIndex(p => p.Type.HasFlag(PortType.FCVI), this));
                    // Sorts in place with SwitchPortComparator, giving the view a fixed order on
                    // every rebuild.
                    listPorts.Sort(new SwitchPortComparator());
                    return listPorts;
                }

                return null;
            }
        }

        public List<IPort> FCSwitch2Ports
        {
            get
            {
                if (this.FCSwitch2 != null)
                {
                    // Let's filter for just the FC ports, and let's sort them.
                    List<IPort> listPorts = new List<IPort>(this.FCSwitch2.Ports.DeriveIndex(p => p.Type.HasFlag(PortType.FCVI), this));
                    listPorts.Sort(new SwitchPortComparator());
                    return listPorts;
                }

                return null;
            }
        }

        /// <summary>
        /// GetSwitches must run before anything reads FCSwitch1, FCSwitch2 or
        /// ShowCableConfiguration, since those enumerate fcswitches.
        /// </summary>
        public FMCSwitchPortMappingSubViewModel(Controller controller, IProvideUndo undoProvider)
        {
            this.Controller = controller;

            this.system = controller.StorageSystem;

            this.undoProvider = undoProvider;

            this.GetSwitches();

            // The weak manager holds this listener by weak reference, so these subscriptions alone
            // do not keep the view model alive; per-switch port listeners are added only later, in
            // DelayRefreshSwitchExpires.
            CollectionChangedEventManager.AddListener((INotifyCollectionChanged)this.Controller.StorageSystem.Switches, this);
            CollectionChangedEventManager.AddListener((INotifyCollectionChanged)this.Controller.Ports, this);

            this.AttachCommands();

            // Each timer runs its callback when it expires, so a burst of Start calls from
            // ReceiveWeakEvent leads to refresh notifications instead of one per change.
            this.switchRefreshDelayTimer = new ActionTimer(100, this.DelayRefreshSwitchExpires);
            this.switch1PortRefreshDelayTimer = new ActionTimer(100, this.DelayRefreshSwitch1PortsExpires);
            this.switch2PortRefreshDelayTimer = new ActionTimer(100, this.DelayRefreshSwitch2PortsExpires);
        }

        /// <summary>
        /// Deferred query over PhysicalBlockPort items only: a port qualifies if it has the FCVI
        /// flag and is either configured as an initiator now or is a CNA port; results are ordered
        /// by Name.
        /// </summary>
        public IEnumerable<PhysicalBlockPort> ControllerPorts
        {
            get
            {
                // Let's filter for just the FC ports and ones that are currently configured as an initiator, or
                // can assume an initiator configuration and let's sorted the list
                return from PhysicalBlockPort p in this.Controller.Ports.OfType<PhysicalBlockPort>()
                       where p.Type.HasFlag(PortType.FCVI) && 
                                (p.IsCurrentlyConfiguredAsAnInitiator() || p.Type.HasFlag(PortType.CNAPort))
                       orderby p.Name   
                       select p;
            }
        }

        private DelegateCommand unMapPortCommand;
        public DelegateCommand UnMapPortCommand
        {
            get
            {
                return this.unMapPortCommand;
            }
            set
            {
                this.unMapPortCommand = value;
            }
        }

        private ComposableCommand dragCommand;
        public ComposableCommand DragCommand
        {
            get
            {
                return this.dragCommand;
            }
            set
            {
                this.dragCommand = value;
            }
        }

        private ComposableCommand dropCommand;
        public ComposableCommand DropCommand
        {
            get
            {
                return this.dropCommand;
            }
            set
            {
                this.dropCommand = value;
            }
        }

        private void AttachCommands()
        {
            // Unmapping is enabled only when CanExecute finds a cable on the port passed as the
            // command parameter.
            this.UnMapPortCommand = new DelegateCommand((param) => UnMapPort(param), (param) => this.CanExecute(param));
            // Dragging needs no action of its own; only the drop changes the model.
            this.DragCommand = new ComposableCommand((param) => { return; });
            this.DropCommand = new ComposableCommand((param) => Drop(param));
        }

        /// <summary>
        /// Uses Hidden rather than Collapsed, so the cabling area keeps its layout space when no
        /// switch matches.
        /// </summary>
        public Visibility ShowCableConfiguration
        {
            get
            {
                return (this.fcswitches.Any() ? Visibility.Visible : Visibility.Hidden);
            }
        }

        /// <summary>
        /// Searches every Cable in the port's model; since parameter is typed object, Head and Tail
        /// are compared by reference.
        /// </summary>
        private bool CanExecute(object parameter)
        {
            if (parameter is PhysicalPortBase)
            {
                // How many cables are we associated with
                var associatedCables =
                    from Cable c in (parameter as PhysicalPortBase).Model.OfType<Cable>()
                    where c.Head == parameter || c.Tail == parameter
                    select c;

                // One or more cables touching the port enables the command; a port with no cable,
                // or a parameter that is not a PhysicalPortBase, disables it.
                return associatedCables.Count() > 0;
            }

            // We can never execute unless the parameter is correct.
            return false;
        }

        /// <summary>
        /// Disposing the wrapper at the end of the using block groups all the helper's model
        /// changes into one undo step named "unmap switch port".
        /// </summary>
        private void UnMapPort(object parameter)
        {
            PhysicalPortBase physicalPort = parameter as PhysicalPortBase;

            using (new UndoGroupWrapper(this.undoProvider, "unmap switch port"))
            {
                PortMappingHelper.UnMapPort(physicalPort);
            }
        }

        /// <summary>
        /// The cable built from the drop becomes one undo step named "map switch port".
        /// </summary>
        private void Drop(object param)
        {
            // A parameter of any other type becomes null here and is passed to BuildCable as null.
            var p = param as DragDropParameter;

            using (new UndoGroupWrapper(this.undoProvider, "map switch port"))
            {
                PortMappingHelper.BuildCable(p);
            }
        }

        #region Weak Event Listener

        private void DelayRefreshSwitch1PortsExpires()
        {
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("FCSwitch1Ports");
        }

        private void DelayRefreshSwitch2PortsExpires()
        {
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("FCSwitch2Ports");
        }

        /// <summary>
        /// Runs after switchRefreshDelayTimer expires: the query is rebuilt so it reads the
        /// controller's current Site, and then all four switch properties are announced, since
        /// either switch may have changed.
        /// </summary>
        private void DelayRefreshSwitchExpires()
        {
            this.GetSwitches();

            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("FCSwitch1");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("FCSwitch2");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("FCSwitch1Ports");
            ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("FCSwitch2Ports");

            if (this.fcswitches != null)
            {
                foreach (Switch s in this.fcswitches)
                {
                    // Subscribes to every switch currently matched, so ReceiveWeakEvent can react
                    // to changes in FCSwitch1 or FCSwitch2 ports.
                    CollectionChangedEventManager.AddListener((INotifyCollectionChanged)s.Ports, this);
                }
            }
        }

        /// <summary>
        /// Matches the sender by reference against each watched collection in turn; switch list
        /// changes are checked first and delayed, controller port changes notify at once, and
        /// switch port changes start the timer for that switch.
        /// </summary>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            if (object.ReferenceEquals(sender, system.Switches)) 
            {
                this.switchRefreshDelayTimer.Start();
            }
            else if (object.ReferenceEquals(sender, this.Controller.Ports))
            {
                ((IHaveOnPropertyChangedMethod)this).OnPropertyChanged("ControllerPorts");
            }
            else if ((this.FCSwitch1 != null) && (object.ReferenceEquals(sender, FCSwitch1.Ports)))
            {
                // For example, adding a port to the first switch restarts only this timer, so
                // FCSwitch2Ports is not re-announced.
                this.switch1PortRefreshDelayTimer.Start();
            }
            else if ((this.FCSwitch2 != null) && (object.ReferenceEquals(sender, FCSwitch2.Ports)))
            {
                this.switch2PortRefreshDelayTimer.Start();
            }

            // Returns true for every event, including ones from a collection that matches no
            // branch.
            return true;
        }
        #endregion

        // We need to perform a filter over the user selected storage system
        private void GetSwitches()
        {
            // Keeps only switches at the controller's site that belong to a storage system,
            // ordered by Name; ElementAt(0) and ElementAt(1) above rely on this order.
            this.fcswitches = from Switch s in this.system.Switches
                              where s.Site == this.Controller.Site
                                  && s.StorageSystem != null
                              orderby s.Name
                              select s;
        }
    }
}
