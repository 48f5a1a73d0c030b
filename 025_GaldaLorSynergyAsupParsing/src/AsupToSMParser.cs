/*
 * Drives the parse of one ASUP into a ScenarioModel. Parse first scrapes the ASUP into named
 * section texts and runs the invalid- and wrapped-content checks. It then reads the ASUP info to
 * learn the sending controller and hands each known section to its own parser in a fixed order.
 * XML sections are dispatched by name in ParseXMLContent, and text sections go through
 * ParseSection with a parser type. The lookup dictionaries, stack details and shelf-channel
 * mappings are held on this instance, so parsers that run later can reach what earlier ones
 * stored, and the Find methods match stack details to disks, channels and shelves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Asup.Parsing
{
	public class AsupToSMParser : BaseAsupParser
	{
		public AsupToSMParser() : this(LazyDataManagerLoader.DataManager) { }

		public AsupToSMParser(DM dataManager) : base(LazyDataManagerLoader.DataManager, typeof (ParseAsupSectionsToSM))
		{
			// The model starts out over a new SimpleStorageForModels for each parser instance;
			// AddStackDetail attaches stacks to it.
			ScenarioModel = new ScenarioModel(new GaldaLor.Synergy.Core.ModelSupport.SimpleStorageForModels());

			Messenger = new AsupParsingMessenger(this);
			// Created once here and never cleared, so stack details accumulate if Parse runs more
			// than once on the same instance; the shelf-channel list, by contrast, is recreated at
			// the start of each Parse.
			stackDetails = new List<StackDetail>();
			SlotModelNamePair = new Dictionary<int, string>();
			ConstituentsByMSID = new Dictionary<string, Volume>();
			VolumeByUUID = new Dictionary<string, Volume>();
			VServerByUUID = new Dictionary<string, VServer>();
			HybridAggregatesRaidGroupStatus = new Dictionary<string, string>();
		}


		/// <summary>
		/// These lookup tables start empty in the constructor and are not reset by Parse; they are
		/// public, so section parsers handed this instance can fill and read them.
		/// </summary>
		public Dictionary<int, string> SlotModelNamePair { get; set; }

		public Dictionary<string, Volume> ConstituentsByMSID { get; set; }

		public Dictionary<string, Volume> VolumeByUUID { get; set; }

		public Dictionary<string, VServer> VServerByUUID { get; set; }

		public Dictionary<string, string> HybridAggregatesRaidGroupStatus { get; set; }

		public ScenarioModel ScenarioModel { get; private set; }

		/// <summary>
		/// Set only by the callback in ParseAsupInfo, and null until that callback runs.
		/// </summary>
		public Controller SendingController { get; private set; }


		public override void Parse(AsupContents asup)
		{
			CurrentAsup = asup;
			// Section content is scraped first because every later step reads
			// SectionsContentForThisAsup.
			ScrapeAsupToSectionContent(asup);

			ThrowFailureIfInvalidAsupContentDetected();
			ThrowFailureIfWrappedContentDetected();

			// The mapping list must exist before any section parser calls
			// AddShelfChannelMappingDetails, so it is created before the first parser runs.
			InitializeShelfChannelMappingDetailsList();
			// Must run before the sections below because it sets SendingController, which the
			// bound-platform check and AddStackDetail dereference; if no controller is reported,
			// that check throws a NullReferenceException.
			ParseAsupInfo();

			ParseXMLContent("CLUSTER-INFO.XML");
			// The hardware-ids section is parsed only when the sending controller's storage system
			// already has a bound platform.
			if (SendingController.StorageSystem.BoundPlatformIfKnown != null) {
				ParseSection("SYSCONFIG-HARDWARE-IDS", typeof (ParseSysConfigHardwareIdsToSM));
			}
			ParseSection("SYSCONFIG-M", typeof(ParseSysConfigMToSM));
			ParseSection("SYSCONFIG-D", typeof (ParseSysConfigDToSM));
			ParseSection("SYSCONFIG-A", typeof (ParseSysConfigAToSM));
			ParseSection("AGGR-STATUS", typeof (ParseAggrStatusToSM));
			ParseSection("AGGR-STATUS-V", typeof(ParseAggrStatusToSM));
			// Volume status is parsed after the aggregate sections, with a parser type chosen by
			// the detected VOL-STATUS format.
			ParseVolumeInformation();

			ParseSection("QTREE-STATUS", typeof (ParseQtreeStatusToSM));
			ParseSection("ENVIRONMENT", typeof (ParseEnvironmentToSM));
			ParseSection("SYSCONFIG-R", typeof (ParseSysConfigRToSM));
			ParseSection("SNAP-RESERVE", typeof (ParseSnapReserveToSM));
			ParseSection("SNAP-RESERVE-A", typeof (ParseSnapReserveToSM));
			ParseSection("INITIATOR-GROUPS", typeof(ParseInitiatorGroupsToSM));
			ParseSection("LUN-CONFIGURATION", typeof(ParseLunConfigurationToSM));
			ParseSection("DF", typeof(ParseDFToSM));
			ParseSection("SNAP-SCHED", typeof(ParseSnapSchedAndSnapSchedA));
			ParseSection("SNAP-SCHED-A", typeof(ParseSnapSchedAndSnapSchedA));
			ParseSection("OPTIONS", typeof(ParsesOptionsToSM));
			ParseSection("UNOWNED-DISKS", typeof(ParseUnownedDisksToSM));
			ParseSection("SOFTWARE-LICENSES", typeof(ParsesSoftwareLicensesToSM));
			ParseSection("SOFTWARE-LICENSES.xml", typeof(ParsesSoftwareLicensesToSM));
			ParseSection("DF-S", typeof(ParsesDFSToSM));

			// XML sections absent from this ASUP are skipped without error.
			ParseXMLContent("VSERVER-INFO.XML");
			ParseXMLContent("VOLUME.XML");
			ParseXMLContent("REPOSITORY-CONSTITUENTS.XML");
			ParseXMLContent("VIRTUAL-INTERFACE.XML");
			ParseXMLContent("CLUSTER-LICENSES.XML");
			ParseXMLContent("LICENSES.XML");
			ParseXMLContent("LUN.XML");
			ParseXMLContent("QTREE.XML");
			ParseXMLContent("LUN-MAPS.XML");
			ParseXMLContent("EXPORT-RULE-TABLE.XML");

			ParseSection("IFGRP-STATUS", typeof(ParseIfgrpStatusToSM));
			ParseSection("IFCONFIG-A", typeof(ParseIfconfigAToSM));

			ParseXMLContent("NODEVOLUMETABLE.XML");
			ParseSection("VFILERS", typeof(ParseVFilersToSM));
		}


		/// <summary>
		/// IdentifyVolStatusSectionContentFormat returns only Format1 or Format2, so one branch
		/// always runs and both VOL-STATUS sections share one format's parser.
		/// </summary>
		private void ParseVolumeInformation()
		{
			var volStatusInfomationFormat = IdentifyVolStatusSectionContentFormat();

			switch (volStatusInfomationFormat)
			{
				case "Format1":
					ParseSection("VOL-STATUS", typeof(ParseVolStatusFormat1ToSM));
					ParseSection("VOL-STATUS-V", typeof(ParseVolStatusFormat1ToSM));
					break;
				case "Format2":
					ParseSection("VOL-STATUS", typeof(ParseVolStatusFormat2ToSM));
					ParseSection("VOL-STATUS-V", typeof(ParseVolStatusFormat2ToSM));
					break;
			}
		}


		/// <summary>
		/// Returns Format1 when the Format1 heading line matches in either section, else Format2.
		/// Missing sections are tested as empty strings, so an ASUP with neither section yields
		/// Format2.
		/// </summary>
		private string IdentifyVolStatusSectionContentFormat()
		{
			var volSectionContent = string.Empty;
			var volVSectionContent = string.Empty;

			if (SectionsContentForThisAsup.ContainsKey("VOL-STATUS"))
			{
				volSectionContent = SectionsContentForThisAsup["VOL-STATUS"];
			}

			if (SectionsContentForThisAsup.ContainsKey("VOL-STATUS-V"))
			{
				volVSectionContent = SectionsContentForThisAsup["VOL-STATUS-V"];
			}

			return
				Expressions.VolStatusFormat1.LookForHeadingLine.Match(volSectionContent).Success ||
				Expressions.VolStatusFormat1.LookForHeadingLine.Match(volVSectionContent).Success
					? "Format1"
					: "Format2";
		}


		/// <summary>
		/// Runs the parser for an XML section, handing it this instance; a name not in the switch,
		/// or a section missing from this ASUP, does nothing.
		/// </summary>
		private void ParseXMLContent(string sectionName)
		{
			if (SectionsContentForThisAsup.ContainsKey(sectionName))
			{
				string sectionContent = SectionsContentForThisAsup[sectionName];

				switch (sectionName)
				{
					case "CLUSTER-INFO.XML":
						new ParseClusterInfoToSM(this, sectionContent).Parse();
						break;
					case "CLUSTER-LICENSES.XML":
						new ParseClusterLicensesToSM(this, sectionContent).Parse();
						break;
					case "LICENSES.XML":
						new ParseLicensesToSM(this, sectionContent).Parse();
						break;
					case "VSERVER-INFO.XML":
						new ParseVServerInfoToSM(this, sectionContent).Parse();
						break;
					case "VOLUME.XML":
						new ParseVolumeToSM(this, sectionContent).Parse();
						break;
					case "REPOSITORY-CONSTITUENTS.XML":
						new ParseRepositoryConstituentToSM(this, sectionContent).Parse();
						break;
					case "VIRTUAL-INTERFACE.XML":
						new ParseVirtualInterfaceToSM(this, sectionContent).Parse();
						break;
					case "LUN.XML":
						new ParseLUNToSM(this, sectionContent).Parse();
						break;
					case "QTREE.XML":
						new ParseQtreeToSM(this, sectionContent).Parse();
						break;
					case "LUN-MAPS.XML":
						new ParseLunMapsToSM(this, sectionContent).Parse();
						break;
					case "EXPORT-RULE-TABLE.XML":
						new ParseExportPolicyRuleToSM(this, sectionContent).Parse();
						break;
					case "NODEVOLUMETABLE.XML":
						new ParseNodeVolumeTableToSM(this, sectionContent).Parse();
						break;
				}
			}
		}


		/// <summary>
		/// The callback hands the found controller back to this class; it is the only place
		/// SendingController is set.
		/// </summary>
		private void ParseAsupInfo()
		{
			new ParseAsupInfoToSM(this, FindOrBuildAsupInfoContent())
				{SendingControllerFoundCallback = controller => SendingController = controller}.Parse();
		}


		/// <summary>
		/// Throws a NullReferenceException if called before Parse has created the list.
		/// </summary>
		public void AddShelfChannelMappingDetails(ShelfChannelMappingDetail shelfChannelMappingDetail)
		{
			shelfChannelMappingDetails.Add(shelfChannelMappingDetail);
		}


		private void InitializeShelfChannelMappingDetailsList()
		{
			shelfChannelMappingDetails = new List<ShelfChannelMappingDetail>();
		}


		public List<StackDetail> StackDetails
		{
			get { return stackDetails; }
		}


		/// <summary>
		/// Ties the stack to this parser's model and the sending controller's storage system before
		/// storing it, so SendingController must already be set.
		/// </summary>
		public void AddStackDetail(StackDetail stackDetail)
		{
			stackDetail.Stack.Model = ScenarioModel;
			stackDetail.Stack.StorageSystem = SendingController.StorageSystem;
			stackDetails.Add(stackDetail);
		}


		/// <summary>
		/// Returns the first stack detail whose drive serial numbers contain serialNumber or whose
		/// channels match, or null. A channel containing ':' is checked against ChannelAIn and
		/// ChannelBOut of any stack. Otherwise the check depends on which host the sending
		/// controller is: as Host1 the channel must be ChannelAIn or ChannelBOut, and as Host2 it
		/// must be ChannelBIn or ChannelAOut. For example, channel 0a on a controller whose
		/// ImportedSystemID equals Host2SystemId matches a stack whose ChannelBIn is 0a.
		/// </summary>
		public StackDetail FindStackDetailForDiskSerialNumberOrChannel(string serialNumber, string channel)
		{
			if (channel.Contains(":")) {
				return stackDetails.Where(s => s.DrivesSerialNumber.Contains(serialNumber)
					                               || s.ChannelAIn.Equals(channel)
					                               || s.ChannelBOut.Equals(channel)).FirstOrDefault();
			}

			return stackDetails.Where(s => s.DrivesSerialNumber.Contains(serialNumber) ||
				(s.Host1SystemId.Equals(SendingController.ImportedSystemID) && (s.ChannelAIn.Equals(channel)
					|| s.ChannelBOut.Equals(channel))) || (s.Host2SystemId.Equals(SendingController.ImportedSystemID)
					&& (s.ChannelBIn.Equals(channel) || s.ChannelAOut.Equals(channel)))).FirstOrDefault();
		}


		/// <summary>
		/// Unlike the serial-or-channel lookup, there is no serial alternative: shelfNumber must be
		/// in ShelfNumbers and the channel must match under the same ':' and Host1/Host2 rules.
		/// </summary>
		public StackDetail FindStackDetailForChannelAndShelfNumber(string channel, int shelfNumber)
		{
			if (channel.Contains(":")) {
				return stackDetails.Where(s => s.ShelfNumbers.Contains(shelfNumber)
					                               && (s.ChannelAIn.Equals(channel) || s.ChannelBOut.Equals(channel))).
					FirstOrDefault();
			}

			return stackDetails.Where(s => s.ShelfNumbers.Contains(shelfNumber)
				&& ((s.Host1SystemId.Equals(SendingController.ImportedSystemID)
					 && (s.ChannelAIn.Equals(channel) || s.ChannelBOut.Equals(channel))) || (s.Host2SystemId.Equals(SendingController.ImportedSystemID)
					&& (s.ChannelBIn.Equals(channel) || s.ChannelAOut.Equals(channel))))).FirstOrDefault();
		}


		/// <summary>
		/// First stack whose DeviceAddresses contains device, or null if none does.
		/// </summary>
		public StackDetail FindStackDetailForDiskDevice(string device)
		{
			return stackDetails.Where(s => s.DeviceAddresses.Contains(device)).FirstOrDefault();
		}


		/// <summary>
		/// Null until Parse creates it, and recreated on each Parse.
		/// </summary>
		private List<ShelfChannelMappingDetail> shelfChannelMappingDetails;

		private List<StackDetail> stackDetails;
	}
}
