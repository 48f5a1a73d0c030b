/*
 * Maps a stack onto a destination port through a Fibre Channel bridge port. Map first checks that
 * both ports are Fibre Channel and that the stack and destination belong to one storage system. If
 * that passes, it removes competing cables and earlier mappings, cables the bridge port to the
 * destination, and records the bridge's controller and port names in the shared mapping details.
 * Nothing in the model changes when the checks fail.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using GaldaLor.Synergy.Model.Things;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Model.Building;
using Telerik.Windows.Controls;
using GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface
{
    /// <summary>
    /// Map StackMappingChannel with FC-bridge port
    /// </summary>
    public class MapBridgePortWithPort : MapStackWithPort
    {
        private readonly PhysicalBlockPort bridgePort;

        public MapBridgePortWithPort(Stack stack, PhysicalBlockPort bridgePort, PortStackMappingDetails portDetails)
            : base(stack, portDetails)
        {
            this.bridgePort = bridgePort;
        }

        public override bool Map()
        {
            // The Fibre Channel test runs before the base storage-system test, and a false result
            // returns at once with no side effects.
            var result = CanPortDrop();

            if (result)
            {
                // Old cables, stack channels and list rows are cleared before the new cable is
                // built, so the model never holds two mappings for the same ports.
                ResetOldMappings();
                CableBuilder.BuildCable(bridgePort, DestPort);
                // This module and port description are the same keys ResetOldMappingIfExist used
                // to find and blank the previous row.
                AssignPortStackMappingDetails(bridgePort.Controller.Name, bridgePort.Name);
            }
            return result;
        }

        private void ResetOldMappings()
        {
            var _cableBuilder = new CableBuilder((ScenarioModel)Stack.Model);
            _cableBuilder.DeleteCompetingCables(bridgePort, PortStackMappingDetails.MappedPort);
            ResetOldMappingIfExist(bridgePort.Controller.Name, bridgePort.Name);
        }

        protected override bool CanPortDrop()
        {
            if (!CheckIfPortAreCompatible())
            {
                return false;
            }
            return base.CanPortDrop();
        }

        public bool CheckIfPortAreCompatible()
        {
            // Both ends must include the FibreChannel flag; because HasFlag is used, a type
            // carrying extra flags still passes.
            return bridgePort.Type.HasFlag(CommonMath.PortType.FibreChannel) && PortStackMappingDetails.MappedPort.Type.HasFlag(CommonMath.PortType.FibreChannel);
        }
    }
}
