/*
 * Lets the user choose which stack channel the bridge's SAS port "A" feeds. The constructor finds
 * that port, reads the first stack channel already mapped to it, and queries the data manager for
 * FC-bridge switch rows. ConnectedStackChannel uses reflection on the stack property named by a
 * channel key. Its setter clears every other channel mapped to the SAS port and then assigns the
 * port to the chosen channel, doing nothing if that channel is already occupied.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.CommonMath;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Data;
using Telerik.Windows.Controls;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    [AutoNotifyPropertyChanged]
    public class ATTOBridgeEditor
    {
        /// <summary>
        /// MODEL
        /// </summary>
        private readonly Stack stack;

        public Bridge Bridge { get; set; }

        public IEnumerable<SwitchRow> FCBridges { get; private set; }

        public PhysicalBlockPort SasPortOnBridge { get; private set; }

        public ATTOBridgeEditor(Bridge bridge, Stack stack)
        {
            Bridge = bridge;
            this.stack = stack;
            // This is the first SAS port with identifier "A" across all cards, or null when none
            // exists; the null check below then makes every mapping fail to match.
            SasPortOnBridge = (Bridge.Cards.SelectMany(c => c.Ports).OfType<PhysicalBlockPort>())
                        .Where(p => p.Type == PortType.SAS && p.PortIdentifier == "A")
                        .FirstOrDefault();

            //check if the bridge port is connected to stack.
            var mappingsWithBridgePort = this.stack.AllChannelMappings
                                       .Where(item => SasPortOnBridge != null && item.Value == SasPortOnBridge);

            // Left as an empty string when the SAS port is not mapped to any channel.
            connectedStackChannel = mappingsWithBridgePort.Any() ? mappingsWithBridgePort.First().Key : string.Empty;
            // Where is deferred, so the switch list is filtered again on every enumeration.
            FCBridges = LazyDataManagerLoader.DataManager.Switch.Where(s => s.SwitchType == "FC-Bridge");
        }



        private string connectedStackChannel;

        public string ConnectedStackChannel
        {
            get { return connectedStackChannel; }
            set {
                //if the channel is already connected, do nothing
                if (stack.GetType().GetProperty(value).GetValue(stack, null) != null)
                    return;
                
                connectedStackChannel = value;

                // Clearing the other channels leaves the SAS port on exactly one channel.
                foreach (var pair in stack.AllChannelMappings.Where(m => m.Value == SasPortOnBridge))
                {
                    if (pair.Key != connectedStackChannel)
                    {
                        stack.GetType().GetProperty(pair.Key).SetValue(stack, null, null);
                    }
                }

                stack.GetType().GetProperty(connectedStackChannel).SetValue(stack, SasPortOnBridge, null);
            }
        }

        /// <summary>
        /// These keys double as the property names the setter looks up by reflection.
        /// </summary>
        public IEnumerable<string> StackChannels => stack.AllChannelMappings.Keys;
    }
}
