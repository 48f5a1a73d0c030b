/*
 * Maps one shelf-module channel of a stack (module A or B, In or Out) onto a physical block port.
 * Map first calls CanPortDrop, which rejects stacks attached to a bridge and mismatched stack and
 * port media before deferring to the base checks. Only when these pass does Map clear any earlier
 * mapping for the same module and port description, store the port in the matching Stack channel
 * property, and record the module and port description in the mapping details. The port itself
 * comes from the PortStackMappingDetails given to the base constructor.
 */
using System;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Data;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    public class MapStackModuleWithPort : MapStackWithPort
    {
        /// <summary>
        /// Module letter, In/Out port type and port description of the shelf side being mapped; set
        /// once in the constructor.
        /// </summary>
        private readonly ShelfModuleDetails shelfModuleDetails;

        public MapStackModuleWithPort(Stack stack, ShelfModuleDetails moduleDetails, PortStackMappingDetails portDetails) : base(stack, portDetails)
        {
            this.shelfModuleDetails = moduleDetails;
        }

        public override Boolean Map()
        {
            bool rCode = CanPortDrop();
            if (rCode)
            {
                // The old mapping is reset before the new port is assigned, so the same module and
                // port are not left mapped twice.
                ResetOldMappingIfExist(shelfModuleDetails.Module, shelfModuleDetails.PortDescription);
                AssignChannelDetailsToStack(shelfModuleDetails.Module, shelfModuleDetails.PortType, PortStackMappingDetails.MappedPort);
                AssignPortStackMappingDetails(shelfModuleDetails.Module, shelfModuleDetails.PortDescription);
            }
            return rCode;
        }

        protected override bool CanPortDrop()
        {
            if (Stack.IsStackAttachedToBridge()) return false;
            if (!CheckIfStackAndPortAreCompatible(Stack, PortStackMappingDetails.MappedPort)) return false;
            return base.CanPortDrop();
        }

        /// <summary>
        /// Returns false for an FC stack on a port flagged Copper or a SAS stack on a port flagged
        /// Optical, and true otherwise, including for a port that carries neither flag.
        /// </summary>
        public static bool CheckIfStackAndPortAreCompatible(Stack stack, PhysicalBlockPort port)
        {
            // Data's ShelfConnectionType names the optical (SFP) stacks FC and the MiniSAS stacks SAS.
            if (stack.Type == ShelfConnectionType.FC && port.Type.HasFlag(PortType.Copper) ||
            stack.Type == ShelfConnectionType.SAS && port.Type.HasFlag(PortType.Optical))
            {
                return false;
            }
            return true;
        }

        private void AssignChannelDetailsToStack(String module, String portType, PhysicalBlockPort port)
        {
            // The comparisons are exact and case-sensitive; any other module or port type leaves
            // the stack unchanged, while Map still returns true.
            if (module.Equals("A") && portType.Equals("In"))
            {
                Stack.ChannelAIn = port;
            }
            else if (module.Equals("A") && portType.Equals("Out"))
            {
                Stack.ChannelAOut = port;

            }
            else if (module.Equals("B") && portType.Equals("In"))
            {
                Stack.ChannelBIn = port;

            }
            else if (module.Equals("B") && portType.Equals("Out"))
            {
                Stack.ChannelBOut = port;
            }
        }
    }
}
