namespace GaldaLor.Synergy.Asup.Parsing
{
	using System;
	using System.Collections.Generic;
	using System.Text.RegularExpressions;

	using GaldaLor.Synergy.Model.Portability;

	using PortableModel = GaldaLor.Synergy.Model.Portability.PortableModel;

	/// <summary>
	/// Parser to handle lun configurations sections in asups.
	/// Inherits from ParsesAsupSections and creates its own dictionary lookups based on the current section.
	/// </summary>
	public class ParsesLunConfiguration : ParsesAsupSections
	{
		#region Fields

		/// <summary>
		/// The LUN most recently added; detail lines that follow a LUN line apply to it, and it
		/// stays null until a LUN is imported so earlier detail lines are dropped.
		/// </summary>
		private PortableModel.LunRow currentLun;

		// Lookups of the sending controller's qtrees, volumes and igroups, built on first use.
		private Dictionary<string, PortableModel.QtreeRow> qtreeCache;
		private Dictionary<string, PortableModel.VolumeRow> volumeCache;
		private Dictionary<string, PortableModel.IGroupRow> igroupCache;

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="ParsesLunConfiguration" /> class.
		/// </summary>
		/// <param name="parser">The parser.</param>
		/// <param name="lunConfiguration">The lun configuration.</param>
		public ParsesLunConfiguration(AsupParser parser, string lunConfiguration)
			: base(parser, lunConfiguration)
		{
			// Every line goes through one handler; a line either starts a new LUN or adds details
			// to the current one.
			this.NextLineHandler = new LineHandler(this.HandleAllLines);
		}

		#region Extracting LUNs

		/// <summary>
		/// Handles all lines.
		/// </summary>
		/// <param name="line">The line.</param>
		private void HandleAllLines(string line)
		{
			// A null line marks the end of the section; nothing is pending to save, so it is
			// ignored.
			if (line == null)
			{
				return;
			}

			// A LUN line is never also read as a detail line.
			if (!this.FoundAndHandledInitialLunConfigurationLine(line))
			{
				this.FindAndHandleExtraInformation(line);
			}
		}

		/// <summary>
		/// Founds the and handled initial lun configuration line.
		/// </summary>
		/// <param name="line">The line.</param>
		/// <returns></returns>
		private bool FoundAndHandledInitialLunConfigurationLine(string line)
		{
			Match match = Expressions.LunConfiguration.LookForLunConfiguration.Match(line);
			if (match.Success)
			{
				this.ExtractLunConfiguration(match);
			}

			return match.Success;
		}

		/// <summary>
		/// Extracts the lun configuration.
		/// </summary>
		/// <param name="match">The match.</param>
		private void ExtractLunConfiguration(Match match)
		{
			// Groups that did not match give an empty string, so trimmed values are never null.
			Func<string, string> getFromMatch = group => match.Groups[group].Value.Trim();
			string path = getFromMatch("path");
			string vol = getFromMatch("vol");

			// Volume must be owned by the sending controller
			PortableModel.VolumeRow volumeRow = this.FindVolumeOwnedByOurController(vol);
			// When the volume is missing, currentLun is cleared, so following detail lines are
			// dropped instead of updating an earlier LUN.
			if (volumeRow == null)
			{
				this.currentLun = null;
				Messenger.AddWarning(string.Format("LUN {0} is not imported since no volume found.", path));
				return;
			}
			
			PortableModel.LunRow lunRow = PortableModel.Lun.NewLunRow();
			lunRow.FullPath = path;
			string qtree = getFromMatch("qtree");
			// An empty qtree group means the LUN sits directly in the volume; a qtree that is not
			// found leaves QtreeRow null.
			if (qtree.Length > 0)
			{
				lunRow.QtreeRow = this.FindQtreeOwnedByOurController(vol, qtree);
			}

			lunRow.VolumeRow = volumeRow;
			// Convert.ToInt64 throws on an empty or non-numeric size, which stops this section.
			lunRow.Size_Bytes = Convert.ToInt64(getFromMatch("size"));

			PortableModel.Lun.AddLunRow(lunRow);
			// Set only after the row is added, so detail lines never touch a row outside the
			// table.
			this.currentLun = lunRow;
		}

		/// <summary>
		/// Finds the and handle extra information.
		/// </summary>
		/// <param name="line">The line.</param>
		private void FindAndHandleExtraInformation(string line)
		{
			Match match = Expressions.LunConfiguration.LookForLunConfigurationDetails.Match(line);
			if (!match.Success)
			{
				return;
			}

			Func<string, string> getFromMatch = group => match.Groups[group].Value.Trim();

			this.SetLunSpaceReservationIfFound(getFromMatch("spaceRes"));
			this.SetLunMultiprotocolTypeIfFound(getFromMatch("multiprotocolType"));
			this.SetLunMappingIfFound(getFromMatch("igroup_mapping"));
		}

		/// <summary>
		/// Sets the lun space reservation if found.
		/// </summary>
		/// <param name="value">The value.</param>
		private void SetLunSpaceReservationIfFound(string value)
		{
			// "enabled" is the only value that turns reservation on; any other non-empty text
			// turns it off.
			if (string.IsNullOrEmpty(value) || this.currentLun == null)
			{
				return;
			}

			switch (value)
			{
				case "enabled":
					this.currentLun.SpaceReservationIsEnabled = true;
					break;

				case "disabled":
				default:
					this.currentLun.SpaceReservationIsEnabled = false;
					break;
			}
		}

		/// <summary>
		/// Sets the multiprotocol type.
		/// </summary>
		/// <param name="value">The value.</param>
		private void SetLunMultiprotocolTypeIfFound(string value)
		{
			if (string.IsNullOrEmpty(value) || this.currentLun == null)
			{
				return;
			}

			this.currentLun.MultiProtocolType = value;
		}

		/// <summary>
		/// Maps the lun's to the igroups, if "is mapped" is on for this LUN.
		/// i.e. "linux_cluster=0 linux=1 linux_2=2/1"
		/// </summary>
		/// <param name="value">The value.</param>
		private void SetLunMappingIfFound(string value)
		{
			// Multiple mappings on one line, e.g. "linux=1 linux_2=2", give two mapping rows for
			// the current LUN.
			if (string.IsNullOrEmpty(value) || this.currentLun == null)
			{
				return;
			}

			// Splits this: "linux_cluster=0 linux=1 hyper-v=2"
			// into these items: "linux_cluster=0", "linux=1", "hyper-v=2"
			string[] tokens = Expressions.LunConfiguration.LUNMappingsLineSplitter.Split(value);

			// Splitting up LUN Group info: "linux_cluster=0"
			foreach (string token in tokens)
			{
				// into "linux_cluster", "0"
				string[] pairs = Expressions.LunConfiguration.LUNGroupMappingLineSplitter.Split(token);

				// Build relationships if we find any
				if (pairs.Length == 2)
				{
					// Tokens that do not split into exactly name and address, such as
					// "linux_2=2/1", are skipped.
					this.AddLunMappingRow(pairs[0], pairs[1]);
				}
			}
		}

		/// <summary>
		/// Adds the lun mapping row to our portable model.
		/// </summary>
		/// <param name="igroupName">Name of the igroup.</param>
		/// <param name="address">The address.</param>
		private void AddLunMappingRow(string igroupName, string address)
		{
			// current lun refers to specified igroup with given address
			PortableModel.IGroupRow igroupRow = this.FindIGroupOwnedByOurController(igroupName);
			// Mappings to an igroup the sending controller does not own are dropped quietly.
			if (igroupRow == null)
			{
				return;
			}

			PortableModel.LunMappingRow lunMappingRow = PortableModel.LunMapping.NewLunMappingRow();
			lunMappingRow.LunRow = this.currentLun;
			lunMappingRow.IGroupRow = igroupRow;

			// A non-numeric address leaves Address unset instead of failing the row.
			int intAddress = 0;
			if (int.TryParse(address, out intAddress))
			{
				lunMappingRow.Address = intAddress;
			}

			PortableModel.LunMapping.AddLunMappingRow(lunMappingRow);
		}

		#endregion

		#region Lookups

		/// <summary>
		/// Initializes the qtree cache if required.
		/// </summary>
		private void InitializeQtreeCacheIfRequired()
		{
			// Built once per section, so volumes or qtrees added to the model later are not seen.
			if (this.qtreeCache != null)
			{
				return;
			}

			this.qtreeCache = new Dictionary<string, PortableModel.QtreeRow>();
			foreach (PortableModel.VolumeRow volumeRow in this.SendingController.GetVolumeRows())
			{
				foreach (PortableModel.QtreeRow qtreeRow in volumeRow.GetQtreeRows())
				{
					// By volume and qtree name
					string key = string.Format("{0}/{1}", volumeRow.Name, qtreeRow.Name);
					// Keys look like "vol0/q1"; a repeated volume/qtree name keeps the last row.
					this.qtreeCache[key] = qtreeRow;
				}
			}
		}

		/// <summary>
		/// Initializes the volume cache if required.
		/// </summary>
		private void InitializeVolumeCacheIfRequired()
		{
			if (this.volumeCache != null)
			{
				return;
			}

			this.volumeCache = new Dictionary<string, PortableModel.VolumeRow>();
			foreach (PortableModel.VolumeRow volumeRow in this.SendingController.GetVolumeRows())
			{
				// A repeated volume name keeps the last row.
				this.volumeCache[volumeRow.Name] = volumeRow;
			}
		}

		/// <summary>
		/// Finds the qtree owned by our controller.
		/// </summary>
		/// <param name="volName">Name of the vol.</param>
		/// <param name="qtreeName">Name of the qtree.</param>
		/// <returns></returns>
		private PortableModel.QtreeRow FindQtreeOwnedByOurController(string volName, string qtreeName)
		{
			this.InitializeQtreeCacheIfRequired();

			string key = string.Format("{0}/{1}", volName, qtreeName);
			// The key has to be formatted the same way as when the cache is built.
			return this.qtreeCache.ContainsKey(key) ? this.qtreeCache[key] : null;
		}

		/// <summary>
		/// Finds the volume owned by our controller.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns></returns>
		private PortableModel.VolumeRow FindVolumeOwnedByOurController(string name)
		{
			this.InitializeVolumeCacheIfRequired();
			return this.volumeCache.ContainsKey(name) ? this.volumeCache[name] : null;
		}

		/// <summary>
		/// Finds the igroup owned by our controller.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns></returns>
		private PortableModel.IGroupRow FindIGroupOwnedByOurController(string name)
		{
			this.InitializeIGroupCacheIfRequired();
			return this.igroupCache.ContainsKey(name) ? this.igroupCache[name] : null;
		}

		/// <summary>
		/// Initializes the igroup cache if required.
		/// </summary>
		private void InitializeIGroupCacheIfRequired()
		{
			if (this.igroupCache != null)
			{
				return;
			}

			this.igroupCache = new Dictionary<string, PortableModel.IGroupRow>();
			foreach (PortableModel.IGroupRow igroupRow in this.SendingController.GetIGroupRows())
			{
				// A repeated igroup name keeps the last row.
				this.igroupCache[igroupRow.Name] = igroupRow;
			}
		}

		#endregion
	}
}
