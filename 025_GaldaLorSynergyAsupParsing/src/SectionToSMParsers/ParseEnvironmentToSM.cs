/*
 * Reads an asup shelf environment section line by line and turns it into shelves in the scenario
 * model, linking drives to them. The base class passes each line to the method in NextLineHandler.
 * Each handler tests Line against EnvironmentSection patterns, and a match updates the shared
 * current channel, current shelf and channel shelf list, then picks the next handler. Two layouts
 * are read: a compact one with shelf block headers and drive lines, and a longer one with channel
 * blocks, per-shelf rows and shelf mapping lines of disk addresses. Shelves and drives are found
 * through lazily built caches keyed by serial and device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Asup.Parsing.Expressions;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
    public class ParseEnvironmentToSM : ParseAsupSectionsToSM
    {
        #region ShelfDetails
        /// <summary>
        /// Working record for the shelf being read. A Number of -1 tells UpdateShelfRowDetails not
        /// to set a shelf number or stack. The LocalAccess fields come from SES local path lines
        /// and give drives a second device name.
        /// </summary>
        private class ShelfDetails
        {
            public string Channel { get; set; }
            public int Number { get; set; }
            public string ModuleType { get; set; }
            public string ShelfType { get; set; }
            public string SerialNumber { get; set; }
            public string LocalAccessChannel { get; set; }
            public string LocalAccessChunk { get; set; }
            public string LocalAccessShelfNumber { get; set; }
        }
        #endregion

        #region Member Variables
        /// <summary>
        /// Null before the first channel and between channel blocks; ComplainAboutEOF relies on
        /// that to accept an EOF before any channel is read.
        /// </summary>
        private string currentChannel;
        /// <summary>
        /// Shelves declared so far on the open channel; mapping lines look their shelf up here by
        /// number.
        /// </summary>
        private List<ShelfDetails> knownShelvesOnCurrentChannel;
        private ShelfDetails currentShelf;
        /// <summary>
        /// Set only by an EFH module type line, whose shelves may have no product serial number
        /// line; cleared by any other module type.
        /// </summary>
        private bool canSkipProductSerialNumber = false;
        /// <summary>
        /// Maps each device name the sending controller uses to its drive; built once, on first
        /// lookup.
        /// </summary>
        private Dictionary<string, Drive> driveCache;
        /// <summary>
        /// Maps serial number to shelf; built once from the model, then extended by MakeShelf.
        /// </summary>
        private Dictionary<string, Shelf> shelfCache;
        #endregion

        #region Loading Functions
        public ParseEnvironmentToSM(AsupToSMParser parser, string environment)
            : base(parser, environment)
        {
            // The first line may open either layout, so parsing starts with a handler that accepts
            // both.
            NextLineHandler = FindChannelBlockStartLineOrNewShelfBlockHeader;
        }

        /// <summary>
        /// Entry handler. A shelf block header starts the compact layout. Any other line marks a
        /// pending shelf as numberless and is then tried as a channel block start; lines matching
        /// neither are skipped.
        /// </summary>
        private void FindChannelBlockStartLineOrNewShelfBlockHeader(string line)
        {
            ComplainAboutEOF("channel block");
            if (Line == null) return;
            if (FoundAndHandledNewShelfBlockHeader()) return;
            if (currentShelf != null)
            {
                // -1 is the marker UpdateShelfRowDetails checks before it sets the shelf number
                // and stack.
                currentShelf.Number = -1;
            }
            FoundAndHandledChannelBlockStartLine();
        }

        /// <summary>
        /// A header without a serial must be followed at once by the serial line; any other line,
        /// or EOF, fails the parse.
        /// </summary>
        private void FindShelfSerialNumberInBlockHeader(string line)
        {
            ComplainAboutEOF("shelf serial number");
            if (FoundAndHandledShelfSerialNumberInBlockHeader()) return;
            throw Messenger.MakeFailureException("couldn't find shelf serial number in line: {0}", line);
        }

        /// <summary>
        /// Compact layout body: EOF ends parsing quietly. Drive lines attach to currentShelf until
        /// another shelf header or a channel block start appears; other lines are skipped.
        /// </summary>
        private void FindDriveLineInNewShelfBlock(string line)
        {
            if (FoundAndHandledEOF()) return;
            string waitingForString = "new shelf drive line, shelf block header, or channel";
            ComplainAboutEOF(waitingForString);
            if (FoundAndHandledDriveLineInNewShelfBlock()) return;
            if (FoundAndHandledNewShelfBlockHeader()) return;
            FoundAndHandledChannelBlockStartLine();
        }

        // Interface Functions
        private void FindChannelBlockStartLine(string line)
        {
            // Used after a channel reports no shelf environment: EOF ends quietly, and only a
            // channel block start moves parsing on.
            if (FoundAndHandledEOF()) return;
            FoundAndHandledChannelBlockStartLine();
        }

        private void FindShelfChannelLine(string line)
        {
            // Waiting for the first shelf row of a channel. EOF ends quietly and a new channel
            // block restarts the channel; other lines are skipped.
            if (FoundAndHandledEOF()) return;
            if (FoundAndHandledShelfChannelLine()) return;
            FoundAndHandledChannelBlockStartLine();
        }

        private void FindShelfNumberLine(string line)
        {
            // A shelf channel line must be followed directly by its shelf number line.
            ComplainAboutEOF("shelf number");
            if (FoundAndHandledShelfNumberLine()) return;
            throw Messenger.MakeFailureException("Couldn't find shelf number line after Channel: {0}", currentChannel);
        }

        private void FindModuleTypeLine(string line)
        {
            // SES local path lines may sit between the shelf number and the module type. They are
            // recorded without changing the handler, and the pattern with a chunk group is tried
            // first. Unmatched lines are skipped.
            ComplainAboutTerminators("module type line");
            if (FoundAndHandledNewSESLocalDevicePathLine()) return;
            if (FoundAndHandledSESLocalDevicePathLine()) return;
            FoundAndHandledModuleTypeLine();
        }

        private void FindProductIdentificationLine(string line)
        {
            // Lines that match nothing are skipped, and the handler stays in place.
            ComplainAboutTerminators("product identification line");
            FoundAndHandledProductIdentificationLine();
        }

        private void FindProductSerialNumberLine(string line)
        {
            string waitingForString = "product serial number line";
            ComplainAboutChannelBlockStartLine(waitingForString);
            // An EFH shelf was already recorded at product identification, so a mapping start or a
            // next shelf row may stand in for the missing serial line. For other modules, a new
            // shelf row here is an error.
            if (canSkipProductSerialNumber)
            {
                if (FoundAndHandledShelfMappingStartLine()) return;
                if (FoundAndHandledShelfChannelLine()) return;
            }
            else
            {
                ComplainAboutShelfChannelLine(waitingForString);
            }
            FoundAndHandledProductSerialNumberLine();
        }

        private void FindShelfMappingStartLineOrShelfChannelLine(string line)
        {
            // After a shelf's serial, either its channel's mapping starts or the next shelf row
            // follows; EOF or a new channel block is an error.
            ComplainAboutEOF("shelf or shelf mapping");
            ComplainAboutChannelBlockStartLine("shelf or shelf mapping");
            if (FoundAndHandledShelfMappingStartLine()) return;
            FoundAndHandledShelfChannelLine();
        }

        private void FindShelfMappingLine(string line)
        {
            // IsNullOrEmpty also covers EOF, so an EOF inside the mapping ends parsing quietly.
            if (string.IsNullOrEmpty(line)) return;
            if (FoundAndHandledChannelBlockStartLine()) return;
            if (FoundAndHandledShelfMappingLine()) return;
            // The channel closes and parsing waits for the next channel block start.
            if (line.Contains("No shelf environment available from channel"))
            {
                EndChannelSection();
                NextLineHandler = FindChannelBlockStartLine;
                return;
            }
            throw Messenger.MakeFailureException("Invalid line found searching for shelf mapping line ({0})", line);
        }

        #endregion

        #region Utility
        /// <summary>
        /// Each check below runs the real handler, so on a match the state (current channel or
        /// shelf, next handler) has already changed when the exception is thrown.
        /// </summary>
        private void ComplainAboutTerminators(string waitingFor)
        {
            ComplainAboutEOF(waitingFor);
            ComplainAboutShelfChannelLine(waitingFor);
            ComplainAboutChannelBlockStartLine(waitingFor);
        }

        private void ComplainAboutEOF(string waitingFor)
        {
            if (Line == null)
            {
                // The only tolerated EOF is one met while waiting for a channel block with no
                // channel read yet, such as an empty section.
                if (!(waitingFor == "channel block" && string.IsNullOrEmpty(currentChannel))) 
                {
                    throw Messenger.MakeFailureException("Hit EOF waiting for {0}", waitingFor);
                }
            }
        }

        private void ComplainAboutShelfChannelLine(string waitingFor)
        {
            if (FoundAndHandledShelfChannelLine())
            {
                throw Messenger.MakeFailureException("Hit new shelf block waiting for {0}", waitingFor);
            }
        }

        private void ComplainAboutChannelBlockStartLine(string waitingFor)
        {
            if (FoundAndHandledChannelBlockStartLine())
            {
                throw Messenger.MakeFailureException("Hit new channel block waiting for {0}", waitingFor);
            }
        }

        private bool FoundAndHandledNewShelfBlockHeader()
        {
            return FoundAndHandled(EnvironmentSection.NewShelfBlockHeader, match =>
            {
                // The previous shelf is dropped first; the header's channel and shelf number then
                // form the new one.
                EndShelfSection();

                currentChannel = match.Groups["channel"].Value;
                // Convert.ToInt32 throws if the shelf group is not numeric.
                currentShelf = new ShelfDetails { Channel = currentChannel, Number = Convert.ToInt32(match.Groups["shelf"].Value) };

                // The serial may be on the header line itself. Otherwise the next line must supply
                // it.
                if (FoundAndHandledShelfSerialNumberInBlockHeader())
                {
                    NextLineHandler = FindDriveLineInNewShelfBlock;
                }
                else
                {
                    NextLineHandler = FindShelfSerialNumberInBlockHeader;
                }
            });
        }

        private bool FoundAndHandledShelfSerialNumberInBlockHeader()
        {
            return FoundAndHandled(EnvironmentSection.ShelfSerialNumberInBlockHeader, match =>
            {
                currentShelf.SerialNumber = match.Groups["serial"].Value;
                NextLineHandler = FindDriveLineInNewShelfBlock;
            });
        }

        private bool FoundAndHandledDriveLineInNewShelfBlock()
        {
            return FoundAndHandled(EnvironmentSection.DriveLineInNewShelfBlock, match =>
            {
                // In the compact layout the device name is used exactly as printed on the drive
                // line.
                AssignDiskToShelf(currentShelf, match.Groups["device"].Value);
            });
        }

        private bool FoundAndHandledChannelBlockStartLine()
        {
            return FoundAndHandled(EnvironmentSection.ChannelBlockStartLine, match =>
            {
                // Closing the old channel discards its known shelves, so mapping lines only ever
                // match shelves of their own channel.
                EndChannelSection();
                currentChannel = match.Groups["channel_identifier"].Value.Trim();
                knownShelvesOnCurrentChannel = new List<ShelfDetails>();
                NextLineHandler = FindShelfChannelLine;
            });
        }

        private bool FoundAndHandledShelfChannelLine()
        {
            // It turns out the title row for a dump local access asup is 'Channel Shelf'
            if (Line.Contains("Channel") && Line.Contains("Shelf"))
            {
                return false;
            }
            // A shelf row on a channel other than the open block fails the parse. Otherwise it
            // opens a new shelf and adds it to the channel's list for later mapping lines.
            return FoundAndHandled(EnvironmentSection.ShelfChannelLine, match =>
            {
                string channelIdentifier = match.Groups["channel_identifier"].Value.Trim();
                if (!channelIdentifier.Equals(currentChannel))
                {
                    throw Messenger.MakeFailureException("channel ID mismatch");
                }
                EndShelfSection();
                currentShelf = new ShelfDetails { Channel = currentChannel };
                knownShelvesOnCurrentChannel.Add(currentShelf);
                NextLineHandler = FindShelfNumberLine;
            });
        }

        private bool FoundAndHandledShelfNumberLine()
        {
            return FoundAndHandled(EnvironmentSection.ShelfNumberLine, match =>
            {
                // Convert.ToInt32 throws on a non-numeric shelf number.
                currentShelf.Number = Convert.ToInt32(match.Groups["shelfNumber"].Value);
                NextLineHandler = FindModuleTypeLine;
            });
        }

        private bool FoundAndHandledModuleTypeLine()
        {
            return FoundAndHandled(EnvironmentSection.ModuleTypeLine, match =>
            {
                string moduleType = match.Groups["module_type"].Value;
                currentShelf.ModuleType = moduleType;
                // EFH shelves get an empty serial, so a shelf row can be found or created before
                // any serial line is read.
                if (moduleType.Equals("EFH"))
                {
                    currentShelf.SerialNumber = string.Empty;
                    canSkipProductSerialNumber = true;
                }
                else
                {
                    canSkipProductSerialNumber = false;
                }
                NextLineHandler = FindProductIdentificationLine;
            });
        }

        private bool FoundAndHandledSESLocalDevicePathLine()
        {
            return FoundAndHandled(EnvironmentSection.SESLocalPathLine, match =>
            {
                // The older SES form has no chunk, so LocalAccessChunk keeps any earlier value or
                // stays null.
                currentShelf.LocalAccessChannel = match.Groups["channel"].Value;
                currentShelf.LocalAccessShelfNumber = match.Groups["shelf_number"].Value;
            });
        }

        private bool FoundAndHandledNewSESLocalDevicePathLine()
        {
            return FoundAndHandled(EnvironmentSection.SESLocalPathLineNew, match =>
            {
                currentShelf.LocalAccessChannel = match.Groups["channel"].Value;
                currentShelf.LocalAccessChunk = match.Groups["chunk"].Value;
                currentShelf.LocalAccessShelfNumber = match.Groups["shelf_number"].Value;
            });
        }

        private bool FoundAndHandledProductIdentificationLine()
        {
            return FoundAndHandled(EnvironmentSection.ProductIdentificationLine, match =>
            {
                currentShelf.ShelfType = match.Groups["shelf_type"].Value.Trim();

                // When the serial line may be missing, the shelf is recorded now. A later serial
                // line records it again under the real serial.
                if (canSkipProductSerialNumber)
                {
                    UpdateShelfRowDetails();
                }
                NextLineHandler = FindProductSerialNumberLine;
            });
        }

        private bool FoundAndHandledProductSerialNumberLine()
        {
            return FoundAndHandled(EnvironmentSection.ProductSerialNumberLine, match =>
            {
                // A real serial replaces the empty one set for EFH shelves before the shelf is
                // looked up.
                currentShelf.SerialNumber = match.Groups["shelf_serial"].Value.Trim();
                UpdateShelfRowDetails();
                NextLineHandler = FindShelfMappingStartLineOrShelfChannelLine;
            });
        }

        /// <summary>
        /// Finds or creates the model shelf for currentShelf and copies its row details across. It
        /// also registers channels and decides whether the shelf is embedded. For numbered,
        /// non-embedded shelves it attaches a stack.
        /// </summary>
        private void UpdateShelfRowDetails()
        {
            // Reuses a shelf with this serial that is already in the model or was created earlier
            // in this parse.
            Shelf shelf = FindShelfBySerial(currentShelf.SerialNumber) ?? MakeShelf(currentShelf);
            // Identifiers already set on the shelf are kept; only empty ones are filled.
            if (string.IsNullOrEmpty(shelf.ImportedModelIdentifier)) shelf.ImportedModelIdentifier = currentShelf.ShelfType;
            if (string.IsNullOrEmpty(shelf.ImportedModuleIdentifier)) shelf.ImportedModuleIdentifier = currentShelf.ModuleType;
            ParserHelper.SetShelfIdAndDriveSlotCountFromDM(shelf);

            if (!string.IsNullOrEmpty(currentChannel))
            {
                shelf.RegisterChannelForController(SendingController.ImportedSystemID, currentChannel);
            }
            if (!string.IsNullOrEmpty(currentShelf.LocalAccessChannel))
            {
                // The match is case-insensitive, because the channel text is lowered first.
                if (currentShelf.LocalAccessChannel.ToLower().Contains("embedded access")) shelf.IsEmbedded = true;

                // A local access channel that differs from the block's channel is registered as a
                // second channel for the same controller.
                if (currentShelf.LocalAccessChannel != currentChannel)
                {
                    shelf.RegisterChannelForController(SendingController.ImportedSystemID, currentShelf.LocalAccessChannel);
                }
            }
            // These three module types make a shelf embedded whatever its local access channel
            // says.
            if (shelf.ImportedModuleIdentifier.Equals("ESAS") || shelf.ImportedModuleIdentifier.Equals("EFH") ||
                shelf.ImportedModuleIdentifier.Equals("IOM6E"))
            {
                shelf.IsEmbedded = true;
            }

            // Shelves marked -1 keep their existing number and stack. Embedded shelves never get a
            // stack here.
            if (currentShelf.Number > -1)
            {
                shelf.Number = currentShelf.Number;
                if (!shelf.IsEmbedded)
                {
                    this.FindAndAssignStackToShelf(shelf);
                }
            }
        }

        private void FindAndAssignStackToShelf(Shelf shelf)
        {
            // The stack is found by the current channel and shelf number. If there is none, the
            // shelf is left unchanged.
            StackDetail stackDetail = Parser.FindStackDetailForChannelAndShelfNumber(currentChannel, currentShelf.Number);
            if (stackDetail != null)
            {
                shelf.Stack = stackDetail.Stack;
                shelf.Stack.Type = ExtendsShelfRow.GetConnectionType(shelf.ShelfModelIfKnown);
            }
        }

        private bool FoundAndHandledShelfMappingStartLine()
        {
            return FoundAndHandled(EnvironmentSection.ShelfMappingStartLine, match =>
            {
                string channel = match.Groups["channel"].Value.Trim();
                // A mapping for a channel other than the open block fails the parse.
                if (!channel.Equals(currentChannel))
                {
                    throw Messenger.MakeFailureException("Something went wrong during parsing. Please try another asup, or call Support.", string.Empty);
                }
                // Mapping lines name shelves by number through knownShelvesOnCurrentChannel, so no
                // current shelf is needed.
                EndShelfSection();
                NextLineHandler = FindShelfMappingLine;
            });
        }

        private bool FoundAndHandledShelfMappingLine()
        {
            return FoundAndHandled(EnvironmentSection.ShelfMappingLine, match =>
            {
                int shelfNumber = Convert.ToInt32(match.Groups["shelf_number"].Value);
                // Single throws if no declared shelf, or more than one, has this number on the
                // channel.
                ShelfDetails shelfInfo = knownShelvesOnCurrentChannel.Single(s => s.Channel.Equals(currentChannel) && s.Number.Equals(shelfNumber));
                // Only purely numeric tokens become disk addresses. For example, "00 01 -- 12"
                // gives 0, 1 and 12, since Convert.ToInt32 drops the leading zero.
                string[] diskAddressString = Regex.Split(match.Groups["addresses"].Value, @"\s+");

                Regex regEx = new Regex("^[0-9]+$"); ;
                foreach (string s in diskAddressString)
                {
                    if (regEx.Match(s).Success)
                    {
                        AssignDiskToShelf(shelfInfo, Convert.ToInt32(s));
                    }
                }
            });
        }

        private bool FoundAndHandledEOF()
        {
            return Line == null;
        }

        private void AssignDiskToShelf(ShelfDetails shelfInfo, int diskAddress)
        {
            // Each address is assigned under its channel-based device name. When the shelf has a
            // local access channel, it is also assigned under that name.
            string diskDevice = DetermineDiskDevice(shelfInfo, diskAddress);
            AssignDiskToShelf(shelfInfo, diskDevice);
            
            diskDevice = DetermineDiskDeviceByLocalAccess(shelfInfo, diskAddress);
            if (!string.IsNullOrEmpty(diskDevice))
            {
                AssignDiskToShelf(shelfInfo, diskDevice);
            }
        }

        /// <summary>
        /// Builds the local access device name, or returns empty when there is none. For example,
        /// channel "1b", shelf number "2" and address 7 give "1b.2.7"; with no shelf number it is
        /// "1b.7".
        /// </summary>
        private static string DetermineDiskDeviceByLocalAccess(ShelfDetails shelfInfo, int diskAddress)
        {
            string driveDevice = string.Empty;

            if (!string.IsNullOrEmpty(shelfInfo.LocalAccessChannel))
            {
                driveDevice = shelfInfo.LocalAccessChannel;
                if (!string.IsNullOrEmpty(shelfInfo.LocalAccessChannel))
                {
                    if (!string.IsNullOrEmpty(shelfInfo.LocalAccessShelfNumber))
                    {
                        driveDevice = driveDevice + "." + shelfInfo.LocalAccessShelfNumber + "." + diskAddress;
                    }
                    else
                    {
                        driveDevice = driveDevice + "." + diskAddress;
                    }
                }
            }

            return driveDevice;
        }

        private void AssignDiskToShelf(ShelfDetails shelfInfo, string device)
        {
            // The shelf is looked up by the record's serial and created if missing, so a drive
            // always has a shelf to point at.
            Shelf shelf = GetShelfBySerial(shelfInfo);
            shelf.RegisterChannelForController(SendingController.ImportedSystemID, shelfInfo.Channel);
            // An exact device match wins. The drive cache is built by this call, which the
            // position lookup further down relies on.
            Drive drive = FindDriveByDevice(device);

            // Devices with no exact match are tried by carrier position, but only when the shelf
            // type is known.
            if (drive != null && drive is PhysicalDrive)
            {
                (drive as PhysicalDrive).Shelf = shelf;
            }
            else if (!string.IsNullOrEmpty(shelfInfo.ShelfType) && shelfInfo.ShelfType.Equals("DS4486"))
            {
                // Three carrier positions are tried, as the device name with L0, L1 and L2
                // appended; each match gets the shelf and its position.
                FindDriveByDeviceWithPosition(shelf, device, 0);
                FindDriveByDeviceWithPosition(shelf, device, 1);
                FindDriveByDeviceWithPosition(shelf, device, 2);
            }
            else if (!string.IsNullOrEmpty(shelfInfo.ShelfType))
            {
                // Other shelf types go through the chunk-based lookup.
                FindDriveByDeviceWithPosition(shelf, shelfInfo, device);
            }
        }

        private bool FindDriveByDeviceWithPosition(Shelf shelf, string device, int position)
        {
            // For example, device "0a.03.5" and position 1 give "0a.03.5L1".
            string driveWithPosition = string.Format("{0}L{1}", device, position);
            Drive drive = FindDriveByDevice(driveWithPosition);

            if (drive != null && drive is PhysicalDrive)
            {
                PhysicalDrive driveAssigned =  (drive as PhysicalDrive);
                driveAssigned.Shelf = shelf;
                driveAssigned.PositionInCarrier = position;
                return true;
            }

            return false;
        }

        private static int GetPositionFromDevice(string device)
        {
            // Takes the number after the last dot, so "0a.03.5" gives 5. int.Parse throws if that
            // part is not numeric.
            return int.Parse(device.Substring(device.LastIndexOf(".") + 1));
        }

        private bool FindDriveByDeviceWithPosition(Shelf shelf, ShelfDetails shelfInfo, string device)
        {
            // The text before the first dot is the address. The device must contain a dot, or
            // Substring throws.
            string address = device.Substring(0, device.IndexOf("."));
            int position = GetPositionFromDevice(device);
            // The key is the address, the chunk, then L and the position plus one. For example,
            // device "0a.03.5" with chunk "2" gives "0a.2L6". Dictionary keys are unique, so at
            // most one entry matches.
            Drive drive = driveCache.Where(k => k.Key.Equals(string.Format("{0}.{1}L{2}", address, shelfInfo.LocalAccessChunk, position + 1)))
                        .Select(k => k.Value).SingleOrDefault();

            if (drive != null && drive is PhysicalDrive)
            {
                PhysicalDrive driveAssigned = (drive as PhysicalDrive);
                // The drive is assigned either way; true is returned only when its imported shelf
                // number equals the record's.
                if (driveAssigned.ImportedShelfNumber.Equals(shelfInfo.Number))
                {
                    AssignShelfToDiskFoundByPosition(shelf, position, driveAssigned);
                    return true;
                }
                else
                {
                    AssignShelfToDiskFoundByPosition(shelf, position, driveAssigned);
                }
            }

            return false;
        }

        private void AssignShelfToDiskFoundByPosition(Shelf shelf, int position, PhysicalDrive driveWithPosition)
        {
            driveWithPosition.Shelf = shelf;
            driveWithPosition.PositionInCarrier = position;
        }

        private Shelf GetShelfBySerial(ShelfDetails shelfInfo)
        {
            // Creates the shelf when no shelf with this serial is known, so repeated calls for one
            // serial share one shelf.
            return FindShelfBySerial(shelfInfo.SerialNumber) ?? MakeShelf(shelfInfo);
        }

        private Shelf MakeShelf(ShelfDetails shelfInfo)
        {
            Shelf shelf = new Shelf();
            shelf.ImportedSerialNumber = shelfInfo.SerialNumber;
            // A new shelf starts with DM_ShelfId 0.
            shelf.DM_ShelfId = 0;
            shelf.StorageSystem = SendingController.StorageSystem;
            shelf.Model = ScenarioModel;

            // The new shelf is cached under its serial so that later lookups in this parse find
            // it.
            return shelfCache[shelf.ImportedSerialNumber] = shelf;
        }

        private string DetermineDiskDevice(ShelfDetails shelfInfo, int diskAddress)
        {
            if (shelfInfo == null)
            {
                throw new ArgumentNullException("shelfInfo");
            }

            // These module types put the zero-padded shelf number in the device name. For example,
            // channel "0a", shelf 3 and address 5 give "0a.03.5"; other modules give "0a.5".
            if (shelfInfo.ModuleType.Equals("ESAS") || shelfInfo.ModuleType.Equals("IOM3") || shelfInfo.ModuleType.Equals("IOM6"))
            {
                return string.Format("{0}.{1}.{2}", shelfInfo.Channel, shelfInfo.Number.ToString().PadLeft(2, '0'), diskAddress);
            }
            return string.Format("{0}.{1}", shelfInfo.Channel, diskAddress);
        }

        private Drive FindDriveByDevice(string device)
        {
            // Returns null when no drive uses this device name for the sending controller.
            InitializeDriveCacheIfRequired();
            if (driveCache.ContainsKey(device))
            {
                return driveCache[device];
            }
            return null;
        }

        private Shelf FindShelfBySerial(string serialNumber)
        {
            // Returns null when no shelf in the model or in this parse has this serial.
            InitializeShelfCacheIfRequired();
            if (shelfCache.ContainsKey(serialNumber))
            {
                return shelfCache[serialNumber];
            }
            return null;
        }

        private void InitializeDriveCacheIfRequired()
        {
            if (driveCache != null) return;
            driveCache = new Dictionary<string, Drive>();
            // Every device name a drive has for the sending controller maps to it. If two drives
            // share a name, the later one in the model wins.
            foreach (Drive drive in ScenarioModel.OfType<Drive>())
            {
                foreach (string device in drive.GetDevicesForController(SendingController))
                {
                    driveCache[device] = drive;
                }
            }
        }

        private void InitializeShelfCacheIfRequired()
        {
            if (shelfCache != null) return;
            shelfCache = new Dictionary<string, Shelf>();
            foreach (Shelf shelf in ScenarioModel.OfType<Shelf>())
            {
                // If shelves share a serial, the last one in the model wins.
                shelfCache[shelf.ImportedSerialNumber] = shelf;
            }
        }

        private bool FoundAndHandled(Regex regex, Action<Match> action)
        {
            // The action runs only on a match, and the result tells callers whether to stop trying
            // other patterns.
            Match match = regex.Match(Line);
            if (match.Success)
            {
                action(match);
            }
            return match.Success;
        }

        private void EndShelfSection()
        {
            currentShelf = null;
        }

        /// <summary>
        /// Clearing the channel also clears its shelf list, so nothing from the old channel carries
        /// over.
        /// </summary>
        private void EndChannelSection()
        {
            EndShelfSection();
            currentChannel = null;
            knownShelvesOnCurrentChannel = null;
        }
        #endregion
    }
}
