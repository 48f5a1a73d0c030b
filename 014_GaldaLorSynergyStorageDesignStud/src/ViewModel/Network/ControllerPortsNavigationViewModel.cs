/*
 * Backs the controller ports navigation pane: it lists the scenario's storage systems, opens a
 * type-specific editor for the selected item, and lets the user regroup network ports by drag and
 * drop. Selection goes through SwitchToEditorWindow, which picks a details view model by the
 * item's runtime type and records the item as both the current selection and the preserved state.
 * Both commands run Drag. Drop calls Drag first so that allowDrag reflects the current dragged
 * list, then, if the drop is complete and allowed, checks each dragged port against its target and
 * rebinds it with AddPort. Every drop check requires the dragged port and the target to resolve to
 * the same controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Validation;
using GaldaLor.Synergy.Plugin;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View.Network;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using Telerik.Windows.Controls.DragDrop;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Network
{
    [AutoNotifyPropertyChanged]
    public class ControllerPortsNavigationViewModel : BaseNavigationViewModel
    {

        #region Fields

        /// <summary>
        /// Taken from the parent at construction; StorageSystems returns this model's collection on
        /// each get.
        /// </summary>
        private readonly ScenarioModel model;

        /// <summary>
        /// Written only by SwitchToEditorWindow, so the getter returns the last value passed there,
        /// whether or not an editor matched it.
        /// </summary>
        private object selectedItem;

        #endregion

    

        #region Constructors
        public ControllerPortsNavigationViewModel(IControlOverallNavigation parentViewModel)
            : base(parentViewModel)
        {
            model = parentViewModel.ScenarioModel;
            // Both commands pass the raw parameter through; Drag and Drop cast it to
            // DragDropParameter themselves.
            DragCommand = new ComposableCommand(param => Drag(param));
            DropCommand = new ComposableCommand(param => Drop(param));

            
        }

        #endregion

        #region Properties

        public IEnumerable<StorageSystem> StorageSystems
        {
            get
            {
                return model.StorageSystems;
            }
        }

        /// <summary>
        /// The setter does not assign the field directly; it defers to SwitchToEditorWindow, which
        /// opens the editor and then stores the value.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                return selectedItem;
            }
            set
            {
                SwitchToEditorWindow(value);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Tests the value against VIF, interface group, VLAN, physical network port, physical
        /// block port, storage system and controller, in that order, and opens the editor for the
        /// first match. A controller clears the editor by passing null. Any other value, including
        /// null, opens nothing but is still stored as selection and preserved state.
        /// </summary>
        public override void SwitchToEditorWindow(object value)
        {
            
             if (value is VIF)
             {
                 SwitchToEditor(new VIFDetailsViewModel(value as VIF));
             }
             else if ((value as InterfaceGroup) != null)
             {
                 SwitchToEditor(new InterfaceGroupDetailsViewModel(value as InterfaceGroup));
             }
             else if((value as VLAN) != null)
             {
                 SwitchToEditor(new VLANDetailsViewModel(value as VLAN));
             }
             else if ((value as PhysicalNetworkPort) != null)
             {
                 SwitchToEditor(new EthernetPortDetailsViewModel(value as PhysicalNetworkPort));
             }
             else if ((value as PhysicalBlockPort) != null)
             {
                 SwitchToEditor(new FCPortDetailsViewModel(value as PhysicalBlockPort));
             }
             else if ((value as StorageSystem) != null)
             {
                 SwitchToEditor(new StorageSystemDetailsViewModel(value as StorageSystem));
             }
             else if ((value as Controller) != null)
             {
                 SwitchToEditor(null);

             }

             
        
            // Stored after the switch so ConvertToApplicableSelection can fall back to the last
            // selection.
            selectedItem = value;
            PreservedState = value;
        }

        #endregion

        #region Public Properties
        public ComposableCommand DragCommand
        {
            get;
            private set;
        }

        public ComposableCommand DropCommand
        {
            get;
            private set;
        }

        #endregion

    

        #region Public Methods
        public override UserControl CreateView()
        {
            return new ControllerPortsNavigationView();
        }





        #endregion

        #region Protected Methods
        protected override UserControl CreateWelcomeView()
        {
            return new ControllerPortsWelcomeView();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Validates the dragged list and leaves the verdict in allowDrag. Only the DropComplete
        /// status is examined; for any other status allowDrag stays true. Checks run in order:
        /// items from more than one controller, block ports mixed with network ports, fibre channel
        /// ports among network items, then forbidden mixes of network item kinds.
        /// </summary>
        private void Drag(object parameter)
        {
            // Reset on every call so that a rejection from an earlier drag does not carry over to
            // this one.
            allowDrag = true;

            var param = (parameter as DragDropParameter);

            // Validation runs when the drop completes. Drop calls this first and then reads the
            // allowDrag verdict left here, so a rejected selection is ignored on drop.
            if (param.DragStatus == DragStatus.DropComplete)
            {
                IEnumerable<Object> dragList = param.DraggedItem as IEnumerable<Object>;
                IEnumerable<PhysicalBlockPort> loopList = from draggedItem in dragList.OfType<PhysicalBlockPort>() select draggedItem;

                IEnumerable<INetworkPort> interfaceDragList = from draggedItem in dragList.OfType<INetworkPort>() select draggedItem;


                bool invalidSelection = false;

                // Groups the IPort items by owning controller, and more than one group means the
                // selection spans controllers. Items that are not IPort are not counted here.
                if ((from p in dragList.OfType<IPort>()
                     group p by p.Controller into g
                     select g).Count() > 1)
                {
                    allowDrag = false;
                    Notifier.Current.NotifyUser(Message.Level.Warning, "cannot drag items that belong to different controllers");
                }
                    
                else if (loopList.Count() > 0 && interfaceDragList.Count() > 0)
                {
                    // A block port together with any network port counts as a mixed selection; the
                    // warning for it is raised once at the end.
                    invalidSelection = true;
                }
                else if ((from draggedItem in interfaceDragList
                          where draggedItem is INetworkPort
                          select draggedItem).Count() > 0)
                {
                    // Any item carrying the FibreChannel flag is refused even when it also appears
                    // as a network port, and it gets its own warning instead of the mixed-items
                    // one.
                    if((from p in interfaceDragList.OfType<IPort>()
                     where p.Type.HasFlag(PortType.FibreChannel) 
                     select p).Count() > 0){

                         allowDrag = false;
                        Notifier.Current.NotifyUser(Message.Level.Warning, "Cannot drag items that cannot be used for normal traffic");
                    }
                    else
                    {

                        int physicalPortCount = interfaceDragList.OfType<PhysicalNetworkPort>().Count();
                        int vifCount = interfaceDragList.OfType<VIF>().Count();
                        int ifGrpCount = interfaceDragList.OfType<InterfaceGroup>().Count();
                        int vlnCount = interfaceDragList.OfType<VLAN>().Count();



                        // The rejected pairs are physical port with VIF, interface group or VLAN,
                        // and VLAN with VIF or interface group. A VIF with an interface group is
                        // not among them, and any number of items of one kind passes. For example,
                        // two physical ports plus one VLAN are rejected.
                        if ((physicalPortCount > 0 && vifCount > 0) || (physicalPortCount > 0 && ifGrpCount > 0) || (physicalPortCount > 0 && vlnCount > 0) || (vifCount > 0 && vlnCount > 0) || (ifGrpCount > 0 && vlnCount > 0))
                        {
                            invalidSelection = true;
                        }
                    }
                }
                // The controller and fibre channel rejections set allowDrag directly. This branch
                // handles both mixed-selection cases with one shared message.
                if (invalidSelection)
                {
                    allowDrag = false;
                    Notifier.Current.NotifyUser(Message.Level.Warning, "cannot drag different items together");
                }
            }
        }

        /// <summary>
        /// Re-runs Drag before acting, because allowDrag only holds a verdict for the parameter
        /// Drag has just examined.
        /// </summary>
        private void Drop(object parameter)
        {
            Drag(parameter);
            var param = (parameter as DragDropParameter);
            IEnumerable<Object> droppedList = param.DraggedItem as IEnumerable<Object>;

            if (param.DragStatus == DragStatus.DropComplete && allowDrag)
            {
                
                

                // Only INetworkPort items are moved, so block ports never reach AddPort.
                var draggedList = (from draggedItem in droppedList.OfType<INetworkPort>() select draggedItem).ToList();

                // Each item is checked on its own against the drop target, so some items may move
                // while others stay. VLANs and other network items match none of the branches and
                // are left unchanged.
                draggedList.ForEach(draggedItem =>
                {
                    if (draggedItem is PhysicalNetworkPort && CanDragPortToAppropriateDroppedItem(draggedItem as PhysicalNetworkPort,param.DroppedItem))
                    {
                        AddPort(draggedItem as PhysicalNetworkPort,param.DroppedItem);
                    }
                    else if (draggedItem is VIF && CanDragVIFToAppropriateDroppedItem(draggedItem as VIF, param.DroppedItem))
                    {
                        AddPort(draggedItem as VIF, param.DroppedItem);
                    }
                    else if (draggedItem is InterfaceGroup && CanDragInterfaceGroupToAppropriateDroppedItem(draggedItem as InterfaceGroup, param.DroppedItem))
                    {
                        AddPort(draggedItem as InterfaceGroup, param.DroppedItem);
                    }

                });
            }
        }

        /// <summary>
        /// Rule for physical network ports: the target must share the port's controller. On a
        /// non-C-mode system the port may join a VIF, or leave the VIF it feeds. On C-mode the same
        /// applies to interface groups.
        /// </summary>
        private static bool CanDragPortToAppropriateDroppedItem(PortBase port, Object droppedItem)
        {

            var dropController = GetController(droppedItem);

            if ((dropController == (port.Controller as Controller)))
            {
                // The leaving checks ignore the target. For example, a non-C-mode port in a VIF of
                // two physical ports that is dropped on its own controller passes; AddPort then
                // only unbinds it, leaving one port in that VIF.
                if ((dropController.StorageSystem.IsCMode == false && IsDroppedOnVIFAndHasOnlyVLNAsAttached(port, droppedItem))
                    || (dropController.StorageSystem.IsCMode == true && IsDroppedOnInterfaceGroupHasOnlyVLNAsAttachedAndHasAMatchingPortRole(port, droppedItem))
                    || (dropController.StorageSystem.IsCMode == false && IsDroppedFromOneVIFToAnother(port))
                    || (dropController.StorageSystem.IsCMode == true && IsDroppedFromOneIfGroupToAnother(port)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Resolves the controller behind the drop target. A derivable network port gives its own
        /// controller, a controller gives itself, and anything else gives null.
        /// </summary>
        private static Controller GetController(Object droppedItem)
        {
            Controller dropController = null;
            if (droppedItem is IDerivableNetworkPort)
            {
                dropController = (droppedItem as IDerivableNetworkPort).Controller as Controller;
            }
            else if (droppedItem is Controller)
            {
                dropController = droppedItem as Controller;
            }

            return dropController;
        }

        /// <summary>
        /// True when the target is a VIF and the port currently feeds no derived network port, so a
        /// port already bound elsewhere cannot join a VIF this way.
        /// </summary>
        private static bool IsDroppedOnVIFAndHasOnlyVLNAsAttached(PortBase port, Object droppedItem)
        {
            return (((droppedItem as VIF) != null) && ((from p in port.DerivedPorts.OfType<IDerivedNetworkPort>()
                                                        select p).Count() == 0));
        }

        /// <summary>
        /// C-mode counterpart: the target is an interface group, the port feeds no derived network
        /// port, and the port has no LIFs.
        /// </summary>
        private static bool IsDroppedOnInterfaceGroupHasOnlyVLNAsAttachedAndHasAMatchingPortRole(PortBase port, Object droppedItem)
        {
            return ((droppedItem as InterfaceGroup) != null) && ((from p in port.DerivedPorts.OfType<IDerivedNetworkPort>()
                                                                  select p).Count() == 0 && port.LIFs.Count == 0);
        }

        /// <summary>
        /// Looks at the first VIF the port feeds. Requiring more than one physical base port keeps
        /// at least one port in that VIF after the move: a VIF over ports a and b lets either
        /// leave, while a VIF over a alone does not.
        /// </summary>
        private static bool IsDroppedFromOneVIFToAnother(PortBase port)
        {
            return (((from p in port.DerivedPorts.OfType<VIF>()
                      select p).Count() > 0) && ((from b in port.DerivedPorts.OfType<VIF>().First().BasePorts.OfType<PhysicalNetworkPort>()
                                              select b).Count() > 1));
        }

        /// <summary>
        /// Same test as the VIF one, applied to interface groups. It also requires that the port's
        /// role equals the role of the group's first physical base port.
        /// </summary>
        private static bool IsDroppedFromOneIfGroupToAnother(PortBase port)
        {
            return (((from p in port.DerivedPorts.OfType<InterfaceGroup>()
                      select p).Count() > 0) && ((from b in port.DerivedPorts.OfType<InterfaceGroup>().First().BasePorts.OfType<PhysicalNetworkPort>()
                                               select b).Count() > 1) && (port.Role == port.DerivedPorts.OfType<InterfaceGroup>().First().BasePorts.OfType<PhysicalNetworkPort>().First().Role));
        }



        /// <summary>
        /// A VIF may be dropped on its own controller. It may also be dropped onto another VIF of
        /// that controller when the dragged VIF feeds no derived network port and the target is not
        /// one of the dragged VIF's own base ports.
        /// </summary>
        private static bool CanDragVIFToAppropriateDroppedItem(PortBase port, Object droppedItem)
        {

            var dropController = GetController(droppedItem);

            return (dropController == (port.Controller as Controller)) && (droppedItem is Controller || IsDroppedOnVIFThatHasDerivedPortsAsVIF(port, droppedItem));
        }

        

        private static bool IsDroppedOnVIFThatHasDerivedPortsAsVIF(PortBase port, Object droppedItem)
        {
            return (((droppedItem as VIF) != null) && ((from p in port.DerivedPorts.OfType<IDerivedNetworkPort>()
                                                     select p).Count() == 0)  && !port.BasePorts.Contains((droppedItem as IDerivableNetworkPort)));
        }

        /// <summary>
        /// Interface group counterpart of the VIF rule, with the same controller, derived-port and
        /// base-port tests.
        /// </summary>
        private static bool CanDragInterfaceGroupToAppropriateDroppedItem(PortBase port, Object droppedItem)
        {
            var dropController = GetController(droppedItem);

            return (dropController == (port.Controller as Controller)) && (droppedItem is Controller || IsDroppedOnIfGroupThatHasDerivedPortsAsIfGroup(port, droppedItem));
        }

        private static bool IsDroppedOnIfGroupThatHasDerivedPortsAsIfGroup(PortBase port, Object droppedItem)
        {
            return ((droppedItem as InterfaceGroup) != null) && ((from p in port.DerivedPorts.OfType<IDerivedNetworkPort>()
                                                                  select p).Count() == 0  && !port.BasePorts.Contains((droppedItem as IDerivableNetworkPort)));
        }

        /// <summary>
        /// First detaches the port from the VIF it feeds or, failing that, from the interface group
        /// it feeds. It then attaches the port to the target if the target is a VIF or interface
        /// group, so a controller target only detaches. Targets of other types change nothing.
        /// </summary>
        private static void AddPort(PortBase port,Object droppedItem)
        {
            
            if (droppedItem is Controller || droppedItem is VIF || droppedItem is InterfaceGroup)
            {
                
                    if ((from p in port.DerivedPorts.OfType<VIF>()
                          select p).Count() > 0)
                    {
                        CheckIfDerivedPortsAreTypeOfVIFAndDeleteTheBindings(port);

                    }
                    else if ((from p in port.DerivedPorts.OfType<InterfaceGroup>()
                              select p).Count() > 0)
                    {
                        CheckIfDerivedPortsAreTypeOfIfGroupAndDeleteTheBindings(port);

                    }
                
                
                if (droppedItem is VIF)
                {
                    // The port's own configuration is deleted before it joins a VIF. Joining an
                    // interface group keeps it.
                    if (port.Configuration != null)
                    {
                        port.Configuration.Delete();
                    }
                    (droppedItem as VIF).Add(port);
                }
                else if (droppedItem is InterfaceGroup)
                {
                    (droppedItem as InterfaceGroup).Add(port);
                }

               
            }

        }

        private static void CheckIfDerivedPortsAreTypeOfVIFAndDeleteTheBindings(PortBase port)
        {
            // Single requires the port to feed exactly one VIF. That VIF's base ports are then
            // reset to all of them except this port.
            var vif = (from p in port.DerivedPorts.OfType<VIF>() select p).Single();
            (vif).SetBasePorts(from p in vif.BasePorts where p != port select p);
        }


        private static void CheckIfDerivedPortsAreTypeOfIfGroupAndDeleteTheBindings(PortBase port)
        {
            // Same unbinding as for a VIF: exactly one interface group is expected, and its base
            // ports are reset without this port.
            var ifGroup = (from p in port.DerivedPorts.OfType<InterfaceGroup>() select p).Single();

            (ifGroup).SetBasePorts(from p in ifGroup.BasePorts where p != port select p);
        }

        /// <summary>
        /// Maps a selection from elsewhere to a controller or storage system. When the converter
        /// returns null, the last item recorded by SwitchToEditorWindow is used instead.
        /// </summary>
        public override object ConvertToApplicableSelection(object foreign)
        {
            return NavigationSelectionConverter.ConvertToControllerOrStorageSystem(foreign) ?? PreservedState;
        }
        #endregion







        /// <summary>
        /// Shared between the Drag and Drop commands. Its value only holds meaning during the
        /// handling of one DropComplete.
        /// </summary>
        private bool allowDrag = true;
    }
}
