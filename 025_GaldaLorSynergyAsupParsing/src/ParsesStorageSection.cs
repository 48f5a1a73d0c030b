namespace GaldaLor.Synergy.Asup.Parsing
{
	using System.Collections.Generic;
	using System.Text.RegularExpressions;

	using GaldaLor.Synergy.Model.Portability;

	using PortableModel = GaldaLor.Synergy.Model.Portability.PortableModel;

	/// <summary>
	/// Parser to handle storage sections in an asup.
	/// Inherits from ParsesAsupSections and creates its own dictionary lookups based on the current section.
	/// </summary>
	public class ParsesStorageSection : ParsesAsupSections
	{
		/// <summary>
		/// The current channel we're parsing in the storage section.
		/// </summary>
		private string currentChannel;

		/// <summary>
		/// The current shelf whose serial number we're parsing.
		/// </summary>
		private string currentShelfSerialNumber;

		/// <summary>
		/// The current disk we're parsing.
		/// </summary>
		private string currentDevice;

		/// <summary>
		/// Value added for performance. Cache of drives by device for the sending controller.
		/// </summary>
		private Dictionary<string, PortableModel.DiskDriveRow> driveCache;

		/// <summary>
		/// Value added for performance. Cache of shelves by serial number.
		/// </summary>
		private Dictionary<string, PortableModel.ShelfRow> shelfCache;

		/// <summary>
		/// Initializes a new instance of the <see cref="ParsesStorageSection" /> class.
		/// </summary>
		/// <param name="parser">The parser.</param>
		/// <param name="storage">The storage.</param>
		public ParsesStorageSection(AsupParser parser, string storage)
			: base(parser, storage)
		{
			// Handlers move between channel/shelf blocks and disk/secondary-name blocks; each one
			// falls back to the channel/disk search when its own patterns fail.
			this.NextLineHandler = new LineHandler(this.FindChannelLineOrDiskLine);
		}

		#region Line handling

		/// <summary>
		/// Finds the channel line or disk line.
		/// </summary>
		/// <param name="line">The line.</param>
		private void FindChannelLineOrDiskLine(string line)
		{
			if (this.FoundAndHandledEOF())
			{
				return;
			}

			if (this.FoundAndHandledChannelLine())
			{
				return;
			}

			this.FoundAndHandledDiskLines();
		}

		/// <summary>
		/// Finds the drive lines in shelf block.
		/// </summary>
		/// <param name="line">The line.</param>
		private void FindDriveLinesInShelfBlock(string line)
		{
			if (this.FoundAndHandledEOF())
			{
				return;
			}

			if (this.FoundAndHandledShelfSerialNumber())
			{
				return;
			}

			if (this.FoundAndHandledDriveLines())
			{
				return;
			}

			// Lines in a shelf block that match nothing are checked again as channel or disk
			// lines.
			this.FindChannelLineOrDiskLine(line);
		}

		/// <summary>
		/// Finds the device sec name lines.
		/// </summary>
		/// <param name="line">The line.</param>
		private void FindDeviceSecNameLines(string line)
		{
			if (this.FoundAndHandledEOF())
			{
				return;
			}

			if (this.FoundAndHandledSecNamesLines())
			{
				return;
			}

			// When the secondary-name line does not come, the next disk line starts a new device.
			this.FoundAndHandledDiskLines();
		}

		#endregion

		#region Actual handling methods

		/// <summary>
		/// Founds the and handled EOF.
		/// </summary>
		/// <returns></returns>
		private bool FoundAndHandledEOF()
		{
			// Checks the base class's current line, not the argument; null marks the end of the
			// section.
			return this.Line == null;
		}

		/// <summary>
		/// Founds the and handled channel line.
		/// </summary>
		/// <returns></returns>
		private bool FoundAndHandledChannelLine()
		{
			return this.FoundAndHandled(Expressions.Storage.ChannelIdentifier, delegate(Match match)
			{
				this.currentChannel = match.Groups["channel"].Value;
				this.NextLineHandler = new LineHandler(this.FindDriveLinesInShelfBlock);
			});
		}

		/// <summary>
		/// Founds the and handled shelf serial number.
		/// </summary>
		/// <returns></returns>
		private bool FoundAndHandledShelfSerialNumber()
		{
			return this.FoundAndHandled(Expressions.Storage.ShelfSerialNumber, delegate(Match match)
			{
				this.currentShelfSerialNumber = match.Groups["serial_number"].Value;
				if (this.currentShelfSerialNumber.Equals("N/A"))
				{
					// A shelf serial of "N/A" is cleared and stays in shelf-block mode, so drive
					// lines keep the channel.
					this.currentShelfSerialNumber = string.Empty;
				}
				else if (!string.IsNullOrEmpty(this.currentChannel) && !string.IsNullOrEmpty(this.currentShelfSerialNumber))
				{
					this.FindShelfAndRegisterChannel();
					// After a known serial the block leaves shelf mode, so later drive lines are
					// read as channel or disk lines.
					this.NextLineHandler = new LineHandler(this.FindChannelLineOrDiskLine);
				}
			});
		}

		/// <summary>
		/// Finds the shelf and register channel.
		/// </summary>
		private void FindShelfAndRegisterChannel()
		{
			this.InitializeShelfCacheIfRequired();
			// Serials not in the model are ignored.
			if (this.shelfCache.ContainsKey(this.currentShelfSerialNumber))
			{
				PortableModel.ShelfRow shelfRow = this.shelfCache[this.currentShelfSerialNumber];
				shelfRow.RegisterChannelForController(this.SendingController, this.currentChannel);
			}
		}

		/// <summary>
		/// Founds the and handled drive lines.
		/// </summary>
		/// <returns></returns>
		private bool FoundAndHandledDriveLines()
		{
			return this.FoundAndHandled(Expressions.Storage.DriveLine, delegate(Match match)
			{
				if (!string.IsNullOrEmpty(this.currentChannel))
				{
					// Device names are formed as "channel.address", e.g. "0a.16".
					this.FindDiskDriveAndRegisterChannel(string.Format("{0}.{1}", this.currentChannel, match.Groups["address"].Value));
				}
			});
		}

		/// <summary>
		/// Finds the disk drive and register channel.
		/// </summary>
		/// <param name="device">The device.</param>
		private void FindDiskDriveAndRegisterChannel(string device)
		{
			PortableModel.DiskDriveRow diskDriveRow = this.FindDiskDrive(device);
			if (diskDriveRow == null)
			{
				return;
			}

			// Disks with no shelf cannot have a channel registered.
			if (diskDriveRow.ShelfRow == null)
			{
				return; // we might get disks that have no shelf. e.g.. when a disk goes bad before being replaced, it does not go to the RMA shelf
			}

			diskDriveRow.ShelfRow.RegisterChannelForController(this.SendingController, this.currentChannel);
		}

		/// <summary>
		/// Founds the and handled disk lines.
		/// </summary>
		/// <returns></returns>
		private bool FoundAndHandledDiskLines()
		{
			return this.FoundAndHandled(Expressions.Storage.DiskDevice, delegate(Match match)
			{
				this.currentDevice = match.Groups["device"].Value;
				// The channel comes from the disk line itself and replaces the block's channel.
				this.currentChannel = match.Groups["channel"].Value;
				this.FindDiskDriveAndRegisterChannel(this.currentDevice);
				this.NextLineHandler = new LineHandler(this.FindDeviceSecNameLines);
			});
		}

		/// <summary>
		/// Founds the and handled sec names lines.
		/// </summary>
		/// <returns></returns>
		private bool FoundAndHandledSecNamesLines()
		{
			return this.FoundAndHandled(Expressions.Storage.SecName, delegate(Match match)
			{
				this.currentChannel = match.Groups["channel"].Value;
				if (!string.IsNullOrEmpty(this.currentChannel))
				{
					this.FindDiskDriveAndRegisterChannel(this.currentDevice);
					// The device is cleared so that a second secondary-name line does not register
					// the same disk again.
					this.currentDevice = string.Empty;
				}
			});
		}

		#endregion

		#region Lookup methods

		/// <summary>
		/// Finds the disk drive.
		/// </summary>
		/// <param name="device">The device.</param>
		/// <returns></returns>
		private PortableModel.DiskDriveRow FindDiskDrive(string device)
		{
			this.InitializeDriveCacheIfRequired();
			if (this.driveCache.ContainsKey(device))
			{
				return this.driveCache[device];
			}

			return null;
		}

		/// <summary>
		/// Returns true if the given regex finds a match in the current line, false otherwise.
		/// Runs the action if the regex is found.
		/// </summary>
		/// <param name="regex">The regex.</param>
		/// <param name="action">The action.</param>
		/// <returns>true if the given regex is found, false otherwise</returns>
		private bool FoundAndHandled(Regex regex, System.Action<Match> action)
		{
			// Uses the current line; callers check for null first because Regex.Match throws on
			// null.
			Match match = regex.Match(this.Line);
			if (match.Success)
			{
				action(match);
			}

			return match.Success;
		}

		#endregion

		#region Cache building

		/// <summary>
		/// Initializes the drive cache if required.
		/// </summary>
		private void InitializeDriveCacheIfRequired()
		{
			if (this.driveCache != null)
			{
				return;
			}

			this.driveCache = new Dictionary<string, PortableModel.DiskDriveRow>();
			// Covers every drive in the model, keyed by the device names this controller uses; a
			// repeated device keeps the last drive.
			foreach (PortableModel.DiskDriveRow diskDriveRow in PortableModel.DiskDrive)
			{
				IEnumerable<string> devices = diskDriveRow.GetDevicesForController(this.SendingController);
				foreach (string device in devices)
				{
					this.driveCache[device] = diskDriveRow;
				}
			}
		}

		/// <summary>
		/// Initializes the shelf cache if required.
		/// </summary>
		private void InitializeShelfCacheIfRequired()
		{
			if (this.shelfCache != null)
			{
				return;
			}

			this.shelfCache = new Dictionary<string, PortableModel.ShelfRow>();
			foreach (PortableModel.ShelfRow shelfRow in PortableModel.Shelf)
			{
				// A repeated serial keeps the last shelf.
				this.shelfCache[shelfRow.ImportedSerialNumber] = shelfRow;
			}
		}

		#endregion
	}
}
