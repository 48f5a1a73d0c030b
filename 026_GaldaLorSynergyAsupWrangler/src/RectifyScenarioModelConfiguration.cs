/*
 * Cleans up a ScenarioModel built by an AsupToSMParser, changing it in place from the constructor,
 * so the instance exposes no results of its own. The steps run in a fixed order. Empty stacks and
 * drives with no capacity are removed first, so later steps never wire, count or rename them.
 * Stacks are then wired to ports using the parser's StackDetails. Third-party drive summaries are
 * filled before aggregate totals copy drive summaries. Finally, hybrid aggregates get raidtype and
 * cacheraidtype options from the parser's raid group status text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using GaldaLor.Synergy.Asup.Parsing;
using GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Asup.Wrangler
{
	public class RectifyScenarioModelConfiguration
	{
		private ScenarioModel scenarioModel;

		public RectifyScenarioModelConfiguration(AsupToSMParser parser)
		{
			scenarioModel = parser.ScenarioModel;

			// Must run before ConnectStacksWithRespectiveChannel, which skips the StackDetail
			// entries whose Stack is nulled here.
			RemoveEmptyStacks(parser.StackDetails);
			RemoveDrivesHavingRightSizeCapacityIsLessThanZero();

			ConnectStacksWithRespectiveChannel(parser.StackDetails);

			// Sets CapacitySummary on third-party drives, which the aggregate step reads through
			// First().CapacitySummary.
			FixThirdPartyDrivesPropertiesValue();
			CalculateDrivesCountAndDriveSummaryForAggregate();

			AssignNameToStack();
			UpdateDrivePhysicalModelIfNull();

			AddCacheRaidTypeOptionIfHybrid(parser.HybridAggregatesRaidGroupStatus);
		}

		// For hybrid aggregates the raidtype and cacheraidtype options are calculated as follows:
		// cacheraidtype = raidtype of flash pool raid group
		// raidtype = raidtype of HDD raid group
		private void AddCacheRaidTypeOptionIfHybrid(Dictionary<string, string> hybridAggregatesRaidGroupStatus)
		{
			foreach (var storageSystem in scenarioModel.StorageSystems)
			{
				if (!storageSystem.HasHybridAggregates())
				{
					continue;
				}

				foreach (var controller in storageSystem.Controllers)
				{
					var allHybridAggr = controller.Aggregates.Where(a => a.IsHybrid);

					foreach (var hybridAggr in allHybridAggr)
					{
						// The flash pool group is the first raid group holding any SSD, and the
						// HDD group below is the first holding any non-SSD drive, so a single
						// mixed group can be picked for both keys.
						var flashPoolRaidGroup = hybridAggr.RaidGroups.Where(r => r.Drives.Count(d => d.DriveClass.Equals(DriveType.SSD)) > 0).FirstOrDefault();
						AddCacheRaidTypeOptionKey(hybridAggr, flashPoolRaidGroup, hybridAggregatesRaidGroupStatus, "cacheraidtype");

						var hddRaidGroup = hybridAggr.RaidGroups.Where(r => r.Drives.Count(d => !d.DriveClass.Equals(DriveType.SSD)) > 0).FirstOrDefault();
						AddCacheRaidTypeOptionKey(hybridAggr, hddRaidGroup, hybridAggregatesRaidGroupStatus, "raidtype");
					}
				}
			}
		}

		private void AddCacheRaidTypeOptionKey(Aggregate aggregate, RaidGroup raidGroup, Dictionary<string, string> hybridAggregatesRaidGroupStatus, string keyName)
		{
			if (raidGroup != null)
			{
				// Status text is keyed by the raid group identifier as a string; a group with no
				// entry leaves the option untouched.
				if (hybridAggregatesRaidGroupStatus.ContainsKey(raidGroup.Identifier.ToString()))
				{
					var rootRaidGroupDictionary = new CommaDelimitedDictionary(hybridAggregatesRaidGroupStatus[raidGroup.Identifier.ToString()]);
					// The raid type is the first key starting with "raid" in the comma-delimited
					// status; if there is none, the option value becomes null.
					var raidTypeValue = rootRaidGroupDictionary.Keys.Where(k => k.StartsWith("raid")).FirstOrDefault();
					// An existing option is overwritten instead of calling Add for a key already
					// present.
					if (aggregate.Options.ContainsKey(keyName))
					{
						aggregate.Options[keyName] = raidTypeValue;
						return;
					}

					aggregate.Options.Add(keyName, raidTypeValue);
				}
			}
		}

		private void UpdateDrivePhysicalModelIfNull()
		{
			foreach (var storageSystem in scenarioModel.StorageSystems)
			{
				foreach (var shelf in storageSystem.Shelves)
				{
					foreach (var drive in shelf.Drives.OfType<PhysicalDrive>().Where(d => d.PhysicalModelIfKnown == null))
					{
						// Copies the model from the first drive on the same shelf whose imported
						// physical and right-sized capacities both match. For example, an unknown
						// drive reporting 100 and 90 KiB takes the model of a known 100/90 drive
						// but not of a 100/95 one. A match that is not a PhysicalDrive gives null
						// and leaves the model unset.
						var physicalDriveWithModelIfKnown = shelf.Drives.Where(d => d.PhysicalModelIfKnown != null && d.ImportedPhysicalCapacity_KiB.Equals(drive.ImportedPhysicalCapacity_KiB) && d.ImportedRightSizedCapacity_KiB.Equals(drive.ImportedRightSizedCapacity_KiB)).FirstOrDefault() as PhysicalDrive;
						if (physicalDriveWithModelIfKnown != null)
						{
							drive.PhysicalModelIfKnown = physicalDriveWithModelIfKnown.PhysicalModelIfKnown;
						}
					}
				}
			}
		}

		private void AssignNameToStack()
		{
			var stackCount = 0;
			// Stacks are named by enumeration order, so the first becomes "Stack 1" and the third
			// "Stack 3".
			foreach (var stack in scenarioModel.OfType<Stack>())
			{
				stackCount++;
				stack.Name = "Stack " + stackCount;
			}
		}
		private void RemoveDrivesHavingRightSizeCapacityIsLessThanZero()
		{
			// A drive is removed only when both imported capacities are zero or negative; a drive
			// with right-sized 0 but physical 500 KiB is kept.
			scenarioModel.OfType<Drive>().Where(d => d.ImportedRightSizedCapacity_KiB <= 0 && d.ImportedPhysicalCapacity_KiB <= 0).DeleteAll();
		}

		private void RemoveEmptyStacks(List<StackDetail> stacksList)
		{
			foreach (var stackDetail in stacksList)
			{
				// A stack with no shelves is deleted, and its StackDetail reference is cleared so
				// the wiring step skips it.
				if (stackDetail.Stack.Shelves.Count == 0)
				{
					stackDetail.Stack.Delete();
					stackDetail.Stack = null;
				}
			}
		}

		private void FixThirdPartyDrivesPropertiesValue()
		{
			var fixPropertyValue = (Action<ThirdPartyDrive>)delegate(ThirdPartyDrive thirdPartyDrive)
			{
				// Only drives with both capacities positive are updated; the others keep their
				// imported values.
				if (thirdPartyDrive.ImportedPhysicalCapacity_KiB > 0 && thirdPartyDrive.ImportedRightSizedCapacity_KiB > 0)
				{
					// The summary is typed LUN. The first capacity is physical KiB converted to
					// GiB and then GB, followed by the right-sized and physical capacities in GiB.
					thirdPartyDrive.CapacitySummary = new DriveSummary(DriveType.LUN, thirdPartyDrive.ImportedDriveSpeed, (GB)(GiB)new KiB(thirdPartyDrive.ImportedPhysicalCapacity_KiB), (GiB)new KiB(thirdPartyDrive.ImportedRightSizedCapacity_KiB), (GiB)new KiB(thirdPartyDrive.ImportedPhysicalCapacity_KiB));
					// The byte size comes from the right-sized capacity, so 1,048,576 KiB becomes
					// 1,073,741,824 bytes.
					thirdPartyDrive.Size_Bytes = (long)new KiB(thirdPartyDrive.ImportedRightSizedCapacity_KiB).ToByte();
					thirdPartyDrive.FixDriveRole();
					thirdPartyDrive.Name = thirdPartyDrive.ToString().Replace('-', '_');
				}
			};

			scenarioModel.OfType<ThirdPartyDrive>().ToList().ForEach(d => fixPropertyValue(d));
		}

		private void CalculateDrivesCountAndDriveSummaryForAggregate()
		{
			var calculateValues = (Action<Aggregate>)delegate(Aggregate aggregate)
			{
				var drivesCount = 0;
				// The drive count sums raid group members, while the SSD count below reads
				// aggregate.Drives directly.
				aggregate.RaidGroups.ToList().ForEach(raidGroup => drivesCount += raidGroup.Drives.Count);

				var cacheDrives = aggregate.Drives.Where(d => d.DriveClass.Equals(DriveType.SSD)).Count();

				// For example, a hybrid aggregate with raid groups of 4 SSD and 10 HDD gives
				// drivesCount 14, cacheDrives 4 and IntendedDriveCount 10, with capacity info
				// taken from the first SSD and the first non-SSD drive.
				if (cacheDrives > 0 && aggregate.IsHybrid)
				{
					aggregate.IntendedCacheDriveCount = cacheDrives;
					aggregate.IntendedCacheDriveCapacityInfo = aggregate.Drives.Where(d => d.DriveClass.Equals(DriveType.SSD)).First().CapacitySummary;
					aggregate.IntendedDriveCount = drivesCount - cacheDrives;
					if (drivesCount - cacheDrives > 0)
					{
						aggregate.IntendedDriveCapacityInfo = aggregate.Drives.Where(d => !d.DriveClass.Equals(DriveType.SSD)).First().CapacitySummary;
					}
				}
				else if (drivesCount > 0)
				{
					// Reached for non-hybrid aggregates, or hybrid ones without SSDs, and uses the
					// first drive's summary; an aggregate with no raid group drives is left
					// unchanged.
					aggregate.IntendedDriveCount = drivesCount;
					aggregate.IntendedDriveCapacityInfo = aggregate.Drives.First().CapacitySummary;
				}
			};

			scenarioModel.OfType<Aggregate>().ToList().ForEach(aggr => calculateValues(aggr));
		}

		private void ConnectStacksWithRespectiveChannel(List<StackDetail> stackDetails)
		{
			foreach (var stackDetail in stackDetails)
			{
				if (stackDetail.Stack == null)
				{
					continue;
				}

				var currentStack = stackDetail.Stack;

				// When both bridge values are set, only ChannelAIn and ChannelBOut are wired
				// through bridges. Otherwise host 1 ports feed ChannelAIn and ChannelBOut, and
				// host 2 ports feed ChannelBIn and ChannelAOut.
				if (!string.IsNullOrEmpty(stackDetail.BridgeAIn) && !string.IsNullOrEmpty(stackDetail.BridgeBOut))
				{
					ConnectBridgeAndStack(currentStack, "ChannelAIn", stackDetail.BridgeAIn);
					ConnectBridgeAndStack(currentStack, "ChannelBOut", stackDetail.BridgeBOut);
				}
				else
				{
					MapChannelWithPort(currentStack, stackDetail.Host1SystemId, stackDetail.ChannelAIn, "ChannelAIn");
					MapChannelWithPort(currentStack, stackDetail.Host1SystemId, stackDetail.ChannelBOut, "ChannelBOut");
					MapChannelWithPort(currentStack, stackDetail.Host2SystemId, stackDetail.ChannelBIn, "ChannelBIn");
					MapChannelWithPort(currentStack, stackDetail.Host2SystemId, stackDetail.ChannelAOut, "ChannelAOut");
				}
			}
		}

		private void MapChannelWithPort(Stack currentStack, string systemId, string channel, string stackProperty)
		{
			if (string.IsNullOrEmpty(channel))
			{
				return;
			}

			// A value containing ':' names a switch port rather than a controller port, so it
			// takes the bridge path.
			if (channel.Contains(":"))
			{
				ConnectBridgeAndStack(currentStack, stackProperty, channel);
				return;
			}

			// Single throws unless exactly one controller has this imported system ID. An unknown
			// port name, or a port that is not a PhysicalBlockPort, gives null, which
			// AssignPortToChannel ignores.
			var controller = scenarioModel.OfType<Controller>().Where(c => c.ImportedSystemID.Equals(systemId)).Single();
			var port = controller.Ports.Where(p => p.Name.Equals(channel)).FirstOrDefault() as PhysicalBlockPort;

			AssignPortToChannel(currentStack, stackProperty, port);
		}

		private void ConnectBridgeAndStack(Stack currentStack, string stackProperty, string channelOrBridgeSerialNumber)
		{
			if (channelOrBridgeSerialNumber.Contains(":"))
			{
				// Expects a switch name and port, so "sw1:3" gives switch "sw1" and port "3";
				// Single throws unless exactly one switch has that name.
				var connectedToSwitch = channelOrBridgeSerialNumber.Split(":".ToCharArray());

				var switchName = connectedToSwitch[0];
				var switchPort = connectedToSwitch[1];
				var scenarioSwitch = scenarioModel.OfType<Switch>().Where(s => s.Name.Equals(switchName)).Single();
				// Looks for a cable whose head is that switch port and whose tail is on a bridge;
				// with none, the channel stays unset.
				var cable = scenarioModel.OfType<Cable>().Where(c => c.Head.PortIdentifier == switchPort && c.Head.Controller == scenarioSwitch && c.Tail.Controller is Bridge).FirstOrDefault();

				if (cable != null)
				{
					var connectedBridge = cable.Tail.Controller as Bridge;
					IdentifyBridgePortAndConnect(currentStack, stackProperty, connectedBridge);

					// Runs after IdentifyBridgePortAndConnect, which may first copy the stack's
					// shelf site onto the bridge, so the switch follows it.
					scenarioSwitch.Site = connectedBridge.Site;
				}
			}
			else
			{
				// Without ':' the value is treated as a bridge name; an unknown name leaves the
				// channel unset.
				var connectedBridge = scenarioModel.OfType<Bridge>().Where(b => b.Name.Equals(channelOrBridgeSerialNumber)).FirstOrDefault();
				if (connectedBridge != null)
				{
					IdentifyBridgePortAndConnect(currentStack, stackProperty, connectedBridge);
				}
			}
		}

		private void IdentifyBridgePortAndConnect(Stack currentStack, string stackProperty, Bridge connectedBridge)
		{
			if (currentStack.Shelves.Count() > 0)
			{
				connectedBridge.Site = currentStack.Shelves.First().Site;
			}

			// The stack connects to the first SAS port named "SAS A" across all of the bridge's
			// cards; if there is none, nothing is assigned.
			var bridgeHostPort = connectedBridge.Cards.SelectMany(c => c.Ports).OfType<PhysicalBlockPort>().
				Where(p => p.Type.HasFlag(PortType.SerialAttachedSCSI)).
				Where(p => p.Name == "SAS A").FirstOrDefault();

			AssignPortToChannel(currentStack, stackProperty, bridgeHostPort);
		}

		private void AssignPortToChannel(Stack stack, string stackProperty, PhysicalBlockPort port)
		{
			if (port == null)
			{
				return;
			}

			// Channel names must match these strings exactly; any other value is ignored.
			switch (stackProperty)
			{
				case "ChannelAIn":
					stack.ChannelAIn = port;
					break;

				case "ChannelBIn":
					stack.ChannelBIn = port;
					break;

				case "ChannelAOut":
					stack.ChannelAOut = port;
					break;

				case "ChannelBOut":
					stack.ChannelBOut = port;
					break;
			}
		}
	}
}
