/*
 * Presents one onboard port's mode entry in an option dictionary, keyed by the port identifier, as
 * the string "Target", "Initiator" or "Ethernet". Setting Value opens an undo group and stores the
 * value. For CNA ports it also swaps the port and its paired CNA port for new ports of the
 * matching type. The user-change callback removes a block port from portsets when it stops being a
 * target, and copies the value to the matched port on the partner controller. IsSyncing on the
 * partner proxy makes that copied write skip the undo group, the port swap and any further
 * propagation.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.ClusterControllers
{
	using System;
	using System.Linq;

	using GaldaLor.Synergy.CommonMath;
	using GaldaLor.Synergy.Core.ModelSupport;
	using GaldaLor.Synergy.Model.Building;
	using GaldaLor.Synergy.Model.Things;
	using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

	using GaldaLorPortType = GaldaLor.Synergy.CommonMath.PortType;

	public class OnboardPortIsConfiguredForSANProxy : OptionDictionaryShim<String>
	{
		/// <summary>
		/// While true, the Value setter only stores the value, and ApplyChangeOnPartnerPortIfNeed
		/// does not propagate it again.
		/// </summary>
		public bool IsSyncing { get; set; }

		public bool CopyChangeOnPartnerPort { get; set; }

		readonly PhysicalPortBase port;

		public OnboardPortIsConfiguredForSANProxy(OptionDictionary dict, PhysicalPortBase port, bool copyChangeToPartner)
			: base(dict, port.PortIdentifier)
		{
			this.port = port;
			CopyChangeOnPartnerPort = copyChangeToPartner;
			// The base class calls this hook with the value when the user changes the option.
			UserChangedValueCallback = CallBack;
		}

		public PhysicalPortBase Port { get { return port; } }

		public String PortDescription
		{
			get
			{
				// testFlag returns the label or null, so the ?? chain takes the first flag that
				// matches: FibreChannel wins over SAS, and neither flag gives "---". For example,
				// a port named 0c with the FC flag shows as "0c (FC)".
				Func<GaldaLorPortType, string, string> testFlag =
					(type, result) => port.Type.HasFlag(type) ? result : null;

				var portType =
					testFlag(GaldaLorPortType.FibreChannel, "FC")
					?? testFlag(GaldaLorPortType.SAS, "SAS")
					?? "---";

				return String.Format("{0} ({1})", port.Name, portType);
			}
		}

		public OnboardPortIsConfiguredForSANProxy MatchedPortOnPartnerController { get; set; }

		protected override string ConvertFromStringInOptionDictionary(string value)
		{
			// When reading, "IN" and "Target" become Target and SAS ports always read as Target,
			// whatever is stored. An Ethernet value stays Ethernet only on CNA ports, and anything
			// else, including null, becomes Initiator.
			if ((value == "IN") || (value == "Target") || port.Type.HasFlag(GaldaLorPortType.SAS))
				return "Target";

			return (ExtendsPhysicalPortBase.IsCNAPort(Port) && value == "Ethernet")
					   ? "Ethernet"
					   : "Initiator";
		}

		/// <summary>
		/// Writing normalises the same way as reading, except there is no SAS rule, so a SAS port
		/// can store Initiator.
		/// </summary>
		protected override string ConvertToStringInOptionDictionary(string value)
		{
			if ((value == "IN") || (value == "Target"))
				return "Target";

			return (ExtendsPhysicalPortBase.IsCNAPort(Port) && value == "Ethernet")
					   ? "Ethernet"
					   : "Initiator";
		}

		/// <summary>
		/// Only CNA ports are swapped. The swap is skipped when the port already has the right
		/// class and type flag, for example a PhysicalNetworkPort with the Ethernet flag in
		/// Ethernet mode.
		/// </summary>
		void CheckAndUpdatePort(string portMode)
		{
			if (ExtendsPhysicalPortBase.IsCNAPort(Port))
			{
				if (portMode == "Ethernet")
				{
					if ((Port is PhysicalNetworkPort) && Port.Type.HasFlag(GaldaLorPortType.Ethernet))
						return;

					ReplacePortAndPartnerControllerPortWithType(GaldaLorPortType.Ethernet, portMode);
				}
				else
				{
					if ((Port is PhysicalBlockPort) && Port.Type.HasFlag(GaldaLorPortType.FibreChannel))
						return;

					ReplacePortAndPartnerControllerPortWithType(GaldaLorPortType.FibreChannel, portMode);
				}
			}
		}

		void ReplacePortAndPartnerControllerPortWithType(GaldaLorPortType type, string portMode)
		{
			ReplacePortWithType(type, portMode);

			if (CopyChangeOnPartnerPort)
				MatchedPortOnPartnerController.ReplacePortWithType(type, portMode);
		}

		/// <summary>
		/// The card and both identifiers are captured first because Port and its paired CNA port
		/// are deleted before the new ports are created. The new ports are rebuilt with speed 0.
		/// </summary>
		public void ReplacePortWithType(GaldaLorPortType type, string portMode)
		{
			var c = port.Card;

			var p = new PortInformation
				{
					Identifier = Port.PortIdentifier,
					Type = type,
					Speed = 0m,
				};

			var p2 = new PortInformation
				{
					Identifier = Port.GetPairedCNAPort().PortIdentifier,
					Type = type,
					Speed = 0m,
				};

			Port.Delete();
			Port.GetPairedCNAPort().Delete();
			((Controller)c.Controller).OnboardPortConfiguration[p2.Identifier] = portMode;

			StorageSystemBuilder.CreatePort(c, p);
			StorageSystemBuilder.CreatePort(c, p2);
		}

		public bool IsConfigurable
		{
			get
			{
				// Only ports with the FibreChannel flag can be configured.
				if (!port.Type.HasFlag(GaldaLorPortType.FibreChannel))
					return false;

				return true;
			}
		}

		public override String Value
		{
			get { return base.Value; }
			set
			{
				if (!IsSyncing)
				{
					// The undo label joins both controller names when the change is copied, for
					// example "Set A/B : 0c = Target".
					var undoProvider = ((ScenarioModel)port.Model).UndoProvider;
					var controllerName = port.Controller.Name;

					if ((CopyChangeOnPartnerPort) && (MatchedPortOnPartnerController != null))
					{
						controllerName += "/" +  MatchedPortOnPartnerController.port.Controller.Name;
					}

					undoProvider.BeginUndoGroup(String.Format("Set {0} : {1} = {2}",
						controllerName, Port.Name, value));

					base.Value = value;

					// The port swap runs inside the same undo group as the value change, so a
					// single undo reverts both.
					CheckAndUpdatePort(value);

					undoProvider.EndUndoGroup();
				}
				else
				{
					base.Value = value;
				}
			}
		}

		void CallBack(string value)
		{
			// Any value other than Target, Ethernet included, takes a block port out of portsets.
			if (value != "Target")
				RemovePortFromPortsetIfNeed(port);

			ApplyChangeOnPartnerPortIfNeed(value);
		}

		void ApplyChangeOnPartnerPortIfNeed(string value)
		{
			// The partner's IsSyncing is raised around its assignment, so the partner stores the
			// value directly without opening a second undo group or copying back to this port.
			if (CopyChangeOnPartnerPort && MatchedPortOnPartnerController != null && (!IsSyncing))
			{
				MatchedPortOnPartnerController.IsSyncing = true;
				MatchedPortOnPartnerController.Value = value;
				
				if (value != "Target")
					RemovePortFromPortsetIfNeed(MatchedPortOnPartnerController.port);

				MatchedPortOnPartnerController.IsSyncing = false;
			}
		}

		void UpdatePartnerPort(Controller dest, String key, String value)
		{
			if (dest.OnboardPortConfiguration.ContainsKey(key))
			{
				if (value == "REMOVE")
				{
					dest.OnboardPortConfiguration.Remove(key);
				}
				else
				{
					dest.OnboardPortConfiguration[key] = value;
				}
			}
			else
			{
				if (value != "REMOVE")
					dest.OnboardPortConfiguration.Add(key, value);
			}
		}
		
		/// <summary>
		/// In a cluster, this deletes every LIF mapping in all VServer portsets whose LIF sits on
		/// this port. Without a cluster, it removes the port from all portsets. Ports that are not
		/// block ports are left unchanged.
		/// </summary>
		void RemovePortFromPortsetIfNeed(PhysicalPortBase port)
		{
			if (port is PhysicalBlockPort)
			{
				var system = ((Controller)port.Controller).StorageSystem;

				if (system.Cluster != null)
				{
					foreach (var vs in system.Cluster.VServers.SelectMany(v => v.Portsets))
					{
						vs.LifMappings.Where(l => l.Lif.Port == port).DeleteAll();
					}
				}
				else
				{
					((PhysicalBlockPort)port).RemoveFromAllPortset();
				}
			}
		}
	}
}
