/*
 * Holds the shared steps for mapping a stack to the destination port stored in a
 * PortStackMappingDetails row. A subclass's Map calls CanPortDrop, then ResetOldMappingIfExist,
 * then AssignPortStackMappingDetails. The reset frees any stack channel that points at the
 * destination port. It also blanks the row in the primary or partner controller list that maps
 * this stack with the same module and port description. The primary list must be set before a
 * reset, while the partner list is optional.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface
{
    public abstract class MapStackWithPort
    {
        /// <summary>
        /// Must be assigned before ResetOldMappingIfExist runs, because
        /// DisconnectOldMappingOfSource searches it without a null check.
        /// </summary>
        public StackMappingListViewModeBase PrimaryControllerPortsListViewModel { get; set; }
        /// <summary>
        /// May stay null; it is searched only when set.
        /// </summary>
        public StackMappingListViewModeBase PartnerControllerPortsListViewModel { get; set; }

        protected readonly PortStackMappingDetails PortStackMappingDetails;
        /// <summary>
        /// Captured once from the details at construction, so a later reassignment of MappedPort is
        /// not seen here.
        /// </summary>
        protected readonly PhysicalBlockPort DestPort;
        protected readonly Stack Stack;

        public abstract bool Map();

        public MapStackWithPort(Stack stack, PortStackMappingDetails portDetails)
        {
            PortStackMappingDetails = portDetails;
            DestPort = PortStackMappingDetails.MappedPort;
            Stack = stack;
        }

        /// <summary>
        /// The base rule checks only storage-system membership; subclasses put their own tests in
        /// front of it.
        /// </summary>
        protected virtual bool CanPortDrop()
        {
            return CheckIfStackAndPortBelongsToSameStorageSystem();
        }

        protected void DisconnectOldStackMappingofDestPort()
        {
            // Looks at every Stack in the destination port's model whose channel mapping values
            // contain DestPort; the cast requires DestPort to be a BelongsToModel.
            var modeledStacksReferringToDestPort =
                                                    from s in ((BelongsToModel)DestPort).Model.OfType<Stack>()
                                                    where s.AllChannelMappings.Values.Contains(DestPort)
                                                    select s;

            if (modeledStacksReferringToDestPort.Count() > 0)
            {
                // Single throws if two stacks refer to DestPort, so at most one stack may use a
                // given port.
                var stackReferrringToDestPort = modeledStacksReferringToDestPort.Single();
                var matchingChannelsOnStack = from m in stackReferrringToDestPort.AllChannelMappings
                                              where m.Value == DestPort
                                              select m;

                // One stack can use DestPort on several channels, and each match is cleared; keys
                // other than the four named ones are left untouched.
                foreach (var channelOnStack in matchingChannelsOnStack)
                {
                    if (channelOnStack.Key == "ChannelAIn")
                        stackReferrringToDestPort.ChannelAIn = null;
                    else if (channelOnStack.Key == "ChannelBIn")
                        stackReferrringToDestPort.ChannelBIn = null;
                    else if (channelOnStack.Key == "ChannelAOut")
                        stackReferrringToDestPort.ChannelAOut = null;
                    else if (channelOnStack.Key == "ChannelBOut")
                        stackReferrringToDestPort.ChannelBOut = null;
                }
            }
        }

        /// <summary>
        /// The destination port's current stack channel is freed before the source row in the
        /// controller lists is cleared.
        /// </summary>
        protected virtual void ResetOldMappingIfExist(string module, string portDescription)
        {
            DisconnectOldStackMappingofDestPort();
            DisconnectOldMappingOfSource(module, portDescription);
        }

        private void DisconnectOldMappingOfSource(string module, string portDescription)
        {
            Action<StackMappingListViewModeBase> compareAndReset = (portStackMappingListVM) =>
            {
                // A row matches only when it maps this same Stack and both its port description
                // and its module are equal.
                var matchingPortStackMappings = from p in portStackMappingListVM.PortStackMappingDetails
                                       where p.MappedToStack == Stack && p.PortDescription == portDescription && p.Module == module
                                       select p;

                if (matchingPortStackMappings.Count() > 0)
                {
                    // Single throws if one list holds two matching rows.
                    var matchingPortStackMapping = matchingPortStackMappings.Single();
                    matchingPortStackMapping.MappedToStack = null;
                    matchingPortStackMapping.Module = null;
                    matchingPortStackMapping.PortDescription = null;
                }
            };

            compareAndReset(PrimaryControllerPortsListViewModel);

            if (PartnerControllerPortsListViewModel != null)
                compareAndReset(PartnerControllerPortsListViewModel);
        }

        /// <summary>
        /// For a fabric MetroCluster checks if the port is on a switch of the same storage system and site as the stack's first shelf, else checks if the port's controller belongs to the stack's storage system
        /// </summary>
        private bool CheckIfStackAndPortBelongsToSameStorageSystem()
        {
            var storageSystem = Stack.StorageSystem;
            // For example, in a fabric MetroCluster a port on a Switch of the same storage system,
            // at the site of the stack's first shelf, passes; a stack without shelves always
            // fails.
            if (storageSystem.IsFabricMetroCluster())
            {
                if (Stack.Shelves.Any())
                {
                    Switch destinationSwitch = PortStackMappingDetails.MappedPort.Controller as Switch;
                    return destinationSwitch != null
                                    && destinationSwitch.StorageSystem.Equals(storageSystem)
                                    && destinationSwitch.Site == Stack.Shelves.First().Site;
                }
                return false;
            }

            // Outside that case the port's owner must be a Controller of the same storage system,
            // so a switch port fails here.
            var controller = PortStackMappingDetails.MappedPort.Controller as Controller;
            return controller != null && controller.StorageSystem.Equals(storageSystem);
        }

        /// <summary>
        /// Writes into the details object given at construction; Module and PortDescription are the
        /// keys DisconnectOldMappingOfSource later matches on.
        /// </summary>
        protected void AssignPortStackMappingDetails(string module, string portDescription)
        {
            PortStackMappingDetails.MappedToStack = Stack;
            PortStackMappingDetails.Module = module;
            PortStackMappingDetails.PortDescription = portDescription;
        }
    }
}
