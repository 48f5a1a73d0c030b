/*
 * Reads the environment section of an ASUP one line at a time as a state machine. Each handler
 * assigned to NextLineHandler tests the current Line against EnvironmentSection patterns and picks
 * the handler for the next line. Channel and shelf lines fill a ShelfDetails record held in
 * currentShelf. UpdateShelfRowDetails writes that record into a Shelf row of PortableModel, found
 * by serial number or created. Drive lines and shelf mapping lines turn shelf data into device
 * strings and link the matching DiskDrive rows to that shelf. Shelf and drive lookups go through
 * dictionaries built from the model on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Model.Portability;
using GaldaLor.Synergy.Asup.Parsing;
using GaldaLor.Synergy.Asup.Parsing.Expressions;
using System.Text.RegularExpressions;
using ShelfRow = GaldaLor.Synergy.Model.Portability.PortableModel.ShelfRow;

namespace GaldaLor.Synergy.Asup.Parsing
{
    /// <summary>
    /// Parsing starts in FindChannelBlockStartLineOrNewShelfBlockHeader. Depending on the handler,
    /// a line that matches no expected pattern either throws through Messenger or is ignored, and
    /// an ignored line leaves the handler unchanged.
    /// </summary>
    public class ParsesEnvironment : ParsesAsupSections
    {
        #region State

        /// <summary>
        /// Working record for one shelf, filled field by field as its lines arrive and copied into
        /// a ShelfRow by UpdateShelfRowDetails; it also supplies the channel, number, module type
        /// and local access parts used to build drive device strings.
        /// </summary>
        private class ShelfDetails
        {
            public string Channel { get; set; }
            /// <summary>
            /// Shelf number within the channel; -1 marks it as unknown, and UpdateShelfRowDetails
            /// then leaves the row's number untouched.
            /// </summary>
            public int Number { get; set; }
            public string ModuleType { get; set; }
            public string ShelfType { get; set; }
            public string SerialNumber { get; set; }

            /// <summary>
            /// Filled from an SES local device path line; when set,
            /// DetermineDiskDeviceByLocalAccess builds a second device string from it, and
            /// UpdateShelfRowDetails may register it as an extra channel or mark the shelf
            /// internal.
            /// </summary>
            public string LocalAccessChannel { get; set; }
            /// <summary>
            /// Chunk part of the newer local path format, used only to build the positioned drive
            /// key in FindDriveByDeviceWithPosition.
            /// </summary>
            public string LocalAccessChunk { get; set; }
            public string LocalAccessShelfNumber { get; set; }
        }

        /// <summary>
        /// Channel of the block being read; set by channel block start and new shelf block header
        /// lines and cleared by EndChannelSection. ComplainAboutEOF uses it to tell a clean end of
        /// input from one inside a channel.
        /// </summary>
        private string currentChannel;
        /// <summary>
        /// Shelves started by shelf channel lines in the current channel; shelf mapping lines
        /// search this list to find which shelf a row of addresses belongs to. It is replaced with
        /// an empty list at each channel block start.
        /// </summary>
        private List<ShelfDetails> knownShelvesOnCurrentChannel;
        /// <summary>
        /// Shelf whose lines are being read, null between shelves; handlers that write to it rely
        /// on the line order having created it first.
        /// </summary>
        private ShelfDetails currentShelf;

        /// <summary>
        /// True after an EFH module type line: the shelf row is then written at the product
        /// identification line, and the product serial number line becomes optional.
        /// </summary>
        private bool canSkipProductSerialNumber;

        #endregion

        #region Constructor

        public ParsesEnvironment(AsupParser parser, string environment) : base(parser, environment)
        {
            // Input is expected to open with a channel block start or a shelf block header that
            // carries channel and shelf on one line.
            NextLineHandler = FindChannelBlockStartLineOrNewShelfBlockHeader;
        }

        #endregion

        #region Line Matching

        private void FindChannelBlockStartLineOrNewShelfBlockHeader(string line)
        {
            // Throws at end of input only if a channel is still open; with no channel open, end of
            // input here ends the section quietly.
            ComplainAboutEOF("channel block");

            if (Line == null)
            {
                return;
            }
            else if (FoundAndHandledNewShelfBlockHeader())
            {
                return;
            }
            else
            {
                if (currentShelf != null)
                {
                    // -1 keeps UpdateShelfRowDetails from copying this shelf's number into a row.
                    currentShelf.Number = -1;//not an actual shelf number, but just call it out of bounds for further parsing.
                }
                // If this line is not a channel block start either, it is ignored and this handler
                // stays in place.
                FoundAndHandledChannelBlockStartLine();
            }
        }

        private void FindShelfSerialNumberInBlockHeader(string line)
        {
            ComplainAboutEOF("shelf serial number");

            if (FoundAndHandledShelfSerialNumberInBlockHeader())
            {
                return;
            }
            else
            {
                // This handler is set only after a header line that lacked the serial, so the
                // serial must be on the very next line.
                throw Messenger.MakeFailureException("couldn't find shelf serial number in line: {0}", line);
            }
        }

        private void FindDriveLineInNewShelfBlock(string line)
        {
            // End of input after a shelf block's drive lines is accepted, so the ComplainAboutEOF
            // call below never fires here.
            if (FoundAndHandledEOF())
            {
                return;
            }

            var waitingFor = "new shelf drive line, shelf block header, or channel";

            ComplainAboutEOF(waitingFor);

            // Drive lines keep this handler, so any number of them can follow the header. The next
            // header or a channel block start moves on, and any other line is ignored.
            if (FoundAndHandledDriveLineInNewShelfBlock())
            {
                return;
            }

            else if (FoundAndHandledNewShelfBlockHeader())
            {
                return;
            }

            else
            {
                FoundAndHandledChannelBlockStartLine();
            }
        }

        /// <summary>
        /// Used after a channel reports no shelf environment: lines are ignored until the next
        /// channel block start, and end of input is accepted.
        /// </summary>
        private void FindChannelBlockStartLine(string line)
        {
            if (FoundAndHandledEOF())
            {
                return;
            }
            else
            {
                FoundAndHandledChannelBlockStartLine();
            }
        }

        /// <summary>
        /// Follows a channel block start. A shelf channel line opens a shelf, another channel block
        /// start replaces the channel, end of input is accepted, and other lines are skipped.
        /// </summary>
        private void FindShelfChannelLine(string line)
        {
            if (FoundAndHandledEOF())
            {
                return;
            }

            else if (FoundAndHandledShelfChannelLine())
            {
                return;
            }

            else
            {
                FoundAndHandledChannelBlockStartLine();
            }
        }

        private void FindShelfNumberLine(string line)
        {
            ComplainAboutEOF("shelf number");

            if (FoundAndHandledShelfNumberLine())
            {
                return;
            }
            else
            {
                // Unlike most handlers, this one requires the line right after a shelf channel
                // line to be its shelf number line.
                throw Messenger.MakeFailureException("Couldn't find shelf number line after Channel: {0}", currentChannel);
            }
        }

        private void FindModuleTypeLine(string line)
        {
            // A new shelf, a new channel or end of input before the module type means the shelf
            // block was cut short.
            ComplainAboutTerminators("module type line");

            // Local device path lines leave the handler unchanged, so they may precede the module
            // type line. The newer pattern is tried first, so when both patterns match, the chunk
            // is captured too.
            if (FoundAndHandledNewSESLocalDevicePathLine())
            {
                return;
            }
            else if (FoundAndHandledSESLocalDevicePathLine())
            {
                return;
            }
            else
            {
                // Any other line that does not match the module type is skipped.
                FoundAndHandledModuleTypeLine();
            }
        }

        private void FindProductIdentificationLine(string line)
        {
            ComplainAboutTerminators("product identification line");
            FoundAndHandledProductIdentificationLine();
        }

        private void FindProductSerialNumberLine(string line)
        {
            var waitingFor = "product serial number line";

            ComplainAboutChannelBlockStartLine(waitingFor);

            // For an EFH module the row was already written at the product identification line, so
            // a shelf mapping start or the next shelf channel line may take the serial line's
            // place.
            if (canSkipProductSerialNumber)
            {
                if (FoundAndHandledShelfMappingStartLine())
                {
                    return;
                }

                else if (FoundAndHandledShelfChannelLine())
                {
                    return;
                }
            }
            else
            {
                // For every other module, a new shelf before the serial line is an error.
                ComplainAboutShelfChannelLine(waitingFor);
            }

            // If no pattern matched, the line is skipped and this handler keeps waiting for the
            // serial line.
            FoundAndHandledProductSerialNumberLine();
        }

        /// <summary>
        /// After a serial line the shelf is complete, so either the channel's shelf mapping table
        /// or another shelf of the same channel may follow; end of input or a new channel block
        /// here is an error.
        /// </summary>
        private void FindShelfMappingStartLineOrShelfChannelLine(string line)
        {
            var waitingFor = "shelf or shelf mapping";

            ComplainAboutEOF(waitingFor);
            ComplainAboutChannelBlockStartLine(waitingFor);

            if (FoundAndHandledShelfMappingStartLine())
            {
                return;
            }
            else
            {
                FoundAndHandledShelfChannelLine();
            }
        }

        private void FindShelfMappingLine(string line)
        {
            // Empty or null lines inside the mapping table are skipped.
            if (string.IsNullOrEmpty(line))
            {
                return;
            }

            // A channel block start ends the mapping table and opens the next channel.
            if (FoundAndHandledChannelBlockStartLine())
            {
                return;
            }

            if (FoundAndHandledShelfMappingLine())
            {
                return;
            }

            // This message appears instead of a mapping table when the channel has none; the
            // channel is closed and lines are ignored until the next channel block start.
            if (line.Contains("No shelf environment available from channel"))
            {
                EndChannelSection();
                NextLineHandler = FindChannelBlockStartLine;
                return;
            }

            // Any other line inside the mapping table stops parsing with an error.
            throw Messenger.MakeFailureException("Invalid line found searching for shelf mapping line ({0})", line);
        }

        #endregion

        #region Complaint Methods

        /// <summary>
        /// Each check goes through FoundAndHandled, so a matching line has already run its handler
        /// action before the exception is thrown. That action starts a shelf or channel and resets
        /// state.
        /// </summary>
        private void ComplainAboutTerminators(string waitingFor)
        {
            ComplainAboutEOF(waitingFor);
            ComplainAboutShelfChannelLine(waitingFor);
            ComplainAboutChannelBlockStartLine(waitingFor);
        }

        /// <summary>
        /// Only a "channel block" wait with no open channel may meet end of input; any other
        /// waitingFor text throws at end of input whatever the channel state.
        /// </summary>
        private void ComplainAboutEOF(string waitingFor)
        {
            if (Line == null)
            {
                if (!waitingFor.Equals("channel block") || !string.IsNullOrEmpty(currentChannel))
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

        #endregion

        #region Found And Handled Methods

        /// <summary>
        /// Handles the header form in which channel and shelf number share one line. The shelf
        /// built here is not added to knownShelvesOnCurrentChannel, so shelf mapping lines cannot
        /// find it; its drives come from drive lines instead.
        /// </summary>
        private bool FoundAndHandledNewShelfBlockHeader()
        {
            return FoundAndHandled(EnvironmentSection.NewShelfBlockHeader
                                  , match =>
                                        {
                                            // end any cross talk between channels or shelves
                                            EndShelfSection();

                                            // start a new shelf within the channel
                                            currentChannel = match.Groups["channel"].Value;
                                            currentShelf = new ShelfDetails
                                            {
                                                Channel = currentChannel,
                                                Number = Convert.ToInt32(match.Groups["shelf"].Value),
                                            };

                                            // The serial may sit on the header line itself. When
                                            // it does, drive lines can follow at once; otherwise
                                            // the next line must carry the serial.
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
            return FoundAndHandled(EnvironmentSection.ShelfSerialNumberInBlockHeader
                                  , match =>
                                        {
                                            currentShelf.SerialNumber = match.Groups["serial"].Value;
                                            NextLineHandler = FindDriveLineInNewShelfBlock;
                                        });
        }

        private bool FoundAndHandledDriveLineInNewShelfBlock()
        {
            // The device string is used as written on the line, while mapping lines carry numeric
            // addresses that must first be turned into device strings.
            return FoundAndHandled(EnvironmentSection.DriveLineInNewShelfBlock
                                  , match => AssignDiskToShelf(currentShelf, match.Groups["device"].Value));
        }

        private bool FoundAndHandledChannelBlockStartLine()
        {
            return FoundAndHandled(EnvironmentSection.ChannelBlockStartLine, match =>
                                   {
                                       // Ends the previous channel and discards its shelf list and
                                       // current shelf; rows already written to the model stay.
                                       EndChannelSection();

                                       // Trimmed so that later equality checks against shelf
                                       // channel and mapping start lines compare the same text.
                                       currentChannel = match.Groups["channel_identifier"].Value.Trim();
                                       knownShelvesOnCurrentChannel = new List<ShelfDetails>();
                                       NextLineHandler = FindShelfChannelLine;
                                   });
        }

        private bool FoundAndHandledShelfChannelLine()
        {
            // consider and eliminate the case where a Shelf line is duplicated as a Channel line
            if (Line.Contains("Channel") && Line.Contains("Shelf")) return false;

            return FoundAndHandled(EnvironmentSection.ShelfChannelLine, match =>
                {
                    var confirmedChannel = match.Groups["channel_identifier"].Value.Trim();

                    // Every shelf channel line must name the channel opened by the last channel
                    // block start; otherwise parsing fails.
                    if (!confirmedChannel.Equals(currentChannel))
                    {
                        throw Messenger.MakeFailureException("channel ID mismatch");
                    }

                    EndShelfSection();

                    // The new shelf holds only its channel; number, module type, shelf type and
                    // serial come from the lines that follow.
                    currentShelf = new ShelfDetails { Channel = currentChannel };
                    knownShelvesOnCurrentChannel.Add(currentShelf);

                    NextLineHandler = FindShelfNumberLine;
                });
        }

        private bool FoundAndHandledShelfNumberLine()
        {
            return FoundAndHandled(EnvironmentSection.ShelfNumberLine, match =>
                                                                               {
                                                                                   // Stored as an int so shelf mapping lines can find
                                                                                   // this shelf by number.
                                                                                   currentShelf.Number = Convert.ToInt32(match.Groups["shelfNumber"].Value);
                                                                                   NextLineHandler = FindModuleTypeLine;
                                                                               });
        }

        private bool FoundAndHandledModuleTypeLine()
        {
            return FoundAndHandled(EnvironmentSection.ModuleTypeLine, match =>
                {
                    var module_type = match.Groups["module_type"].Value;
                    currentShelf.ModuleType = module_type;

                    // For an EFH module the serial is cleared and the product serial line becomes
                    // optional; see FindProductSerialNumberLine.
                    if (module_type.Equals("EFH"))
                    {
                        currentShelf.SerialNumber = string.Empty;
                        canSkipProductSerialNumber = true;
                    }
                    else
                    {
                        // Reset for every other module, because the flag would otherwise carry
                        // over from the previous shelf.
                        canSkipProductSerialNumber = false;
                    }

                    NextLineHandler = FindProductIdentificationLine;
                });
        }

        private bool FoundAndHandledSESLocalDevicePathLine()
        {
            return FoundAndHandled(EnvironmentSection.SESLocalPathLine, match =>
                                                                              {
                                                                                  // The older path format has no chunk part.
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

                                         // Trimmed shelf type; DS4486 changes how unmatched drives
                                         // are searched for in AssignDiskToShelf.
                                         var shelfType = match.Groups["shelf_type"].Value.Trim();

                                         currentShelf.ShelfType = shelfType;

                                         // Only EFH shelves are written here; other shelves are
                                         // written once the serial line supplies the key they are
                                         // stored under.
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
                                       // The serial is the key for FindShelfBySerial, so the row
                                       // is found or created only now that the serial is known.
                                       currentShelf.SerialNumber = match.Groups["shelf_serial"].Value.Trim();

                                       UpdateShelfRowDetails();

                                       NextLineHandler = FindShelfMappingStartLineOrShelfChannelLine;
                                   });
        }

        private void UpdateShelfRowDetails()
        {
            // Looks up the row by serial or creates it, so a shelf already met (for example
            // through a drive line) is updated in place instead of duplicated.
            ShelfRow shelf = FindShelfBySerial(currentShelf.SerialNumber) ?? MakeShelf(currentShelf);

            // Model and module identifiers are set only when empty, so the first value recorded
            // for a shelf wins.
            if (shelf.IsImportedModelIdentifierNull())
            {
                shelf.ImportedModelIdentifier = currentShelf.ShelfType;
            }

            if (shelf.IsImportedModuleIdentifierNull())
            {
                shelf.ImportedModuleIdentifier = currentShelf.ModuleType;
            }

            shelf.SetShelfIdAndDriveSlotCountFromDM(PortableModel.DataManagerBasics);

            // Registers the shelf on the channel it was listed under, for the controller that sent
            // this data.
            if (!string.IsNullOrEmpty(currentChannel))
            {
                shelf.RegisterChannelForController(SendingController, currentChannel);
            }

            // A local path naming embedded access, in any letter case, marks the shelf internal.
            // Any other local path on a different channel adds that channel as a second route to
            // the shelf.
            if (!string.IsNullOrEmpty(currentShelf.LocalAccessChannel))
            {
                if (currentShelf.LocalAccessChannel.ToLower().Contains("embedded access"))
                {
                    shelf.RegisterAsInternalShelf();
                }
                else if (currentShelf.LocalAccessChannel != currentChannel)
                {
                    shelf.RegisterChannelForController(SendingController, currentShelf.LocalAccessChannel);
                }
            }

            // These module identifiers also mark the shelf internal, whatever its local path. The
            // check reads the row's stored identifier, which may come from an earlier line with
            // the same serial.
            if (shelf.ImportedModuleIdentifier.Equals("ESAS") ||
                shelf.ImportedModuleIdentifier.Equals("EFH") ||
                shelf.ImportedModuleIdentifier.Equals("IOM6E"))
            {
                shelf.RegisterAsInternalShelf();
            }

            // Skips the -1 marker, so a shelf with no known number keeps the row's existing
            // number.
            if (currentShelf.Number > -1)
            {
                shelf.Number = currentShelf.Number;
            }
        }

        private void FoundDriveAndSetShelfInfo(ShelfRow shelf)
        {
            PortableModel.DiskDrive.Where(d => d.StorageSystemRow == shelf.StorageSystemRow && d.ImportedShelfNumber == shelf.Number && d.ShelfRow == null).ToList().ForEach(d => d.ShelfRow = shelf);
        }

        private bool FoundAndHandledShelfMappingStartLine()
        {
            return FoundAndHandled(EnvironmentSection.ShelfMappingStartLine, match =>
                                                                                 {

                                                                                     // The mapping table must belong to the open channel;
                                                                                     // a mismatch fails with a generic message.
                                                                                     var identifierFromAsup = match.Groups["channel"].Value.Trim();

                                                                                     if (!identifierFromAsup.Equals(currentChannel))
                                                                                     {
                                                                                         throw Messenger.MakeFailureException("Something went wrong during parsing. Please try another asup, or call Support.", string.Empty);
                                                                                     }

                                                                                     // Closes the current shelf but keeps
                                                                                     // knownShelvesOnCurrentChannel, so mapping lines can
                                                                                     // reach every shelf of the channel.
                                                                                     EndShelfSection();

                                                                                     NextLineHandler = FindShelfMappingLine;
                                                                                 });
        }

        private bool FoundAndHandledShelfMappingLine()
        {
            return FoundAndHandled(EnvironmentSection.ShelfMappingLine, match =>
                                                                            {
                                                                                var shelfNumber = Convert.ToInt32(match.Groups["shelf_number"].Value);

                                                                                // Single throws unless exactly one shelf of the
                                                                                // current channel has this number, so each mapping
                                                                                // line needs a matching shelf channel line earlier
                                                                                // in the same channel.
                                                                                var shelfInfo = knownShelvesOnCurrentChannel.Single(s => s.Channel.Equals(currentChannel) && s.Number.Equals(shelfNumber));

                                                                                var rawDiskInfo = match.Groups["addresses"].Value;
                                                                                // Splits the addresses on whitespace and uses only
                                                                                // all-digit columns; for "16 17 -- 19", disks 16, 17
                                                                                // and 19 are assigned and the dash column is
                                                                                // skipped.
                                                                                var columns = Regex.Split(rawDiskInfo, @"\s+");
                                                                                var numericExpression = new Regex("^[0-9]+$", RegexOptions.None);
                                                                                foreach (var column in columns)
                                                                                {
                                                                                    if (numericExpression.Match(column).Success)
                                                                                    {
                                                                                        AssignDiskToShelf(shelfInfo, Convert.ToInt32(column));
                                                                                    }
                                                                                }
                                                                            });
        }

        private bool FoundAndHandledEOF()
        {
            // Line is null once the input is exhausted.
            return Line == null;
        }

        #endregion

        #region Disk And Shelf Association

        /// <summary>
        /// Assigns the disk under its channel-based device name and then, if the shelf has a local
        /// access path, under that name as well. A drive the controller knows by either name is
        /// therefore linked.
        /// </summary>
        private void AssignDiskToShelf(ShelfDetails shelfInfo, int diskAddress)
        {
            var device = DetermineDiskDevice(shelfInfo, diskAddress);
            AssignDiskToShelf(shelfInfo, device);

            device = DetermineDiskDeviceByLocalAccess(shelfInfo, diskAddress);
            if (!string.IsNullOrEmpty(device))
            {
                AssignDiskToShelf(shelfInfo, device);
            }
        }

        /// <summary>
        /// Builds the local access device name, or returns empty when the shelf has no local access
        /// channel. With local channel "1b", shelf number "3" and address 5 the result is "1b.3.5";
        /// without a shelf number it is "1b.5".
        /// </summary>
        private static string DetermineDiskDeviceByLocalAccess(ShelfDetails shelfInfo, int diskAddress)
        {
            var result = string.Empty;

            if (!string.IsNullOrEmpty(shelfInfo.LocalAccessChannel))
            {
                result = shelfInfo.LocalAccessChannel;

                if (!string.IsNullOrEmpty(shelfInfo.LocalAccessChannel))
                {
                    if (!string.IsNullOrEmpty(shelfInfo.LocalAccessShelfNumber))
                    {
                        result += string.Format(".{0}.{1}", shelfInfo.LocalAccessShelfNumber, diskAddress);
                    }
                    else
                    {
                        result += string.Format(".{0}", diskAddress);
                    }
                }
                else if (shelfInfo.LocalAccessChannel != shelfInfo.Channel)
                {
                    result += string.Format(".{0}", diskAddress);
                }
            }

            return result;
        }

        /// <summary>
        /// Finds or creates the shelf row by serial and registers its channel on every call, then
        /// links the drive whose device string matches exactly.
        /// </summary>
        private void AssignDiskToShelf(ShelfDetails shelfInfo, string device)
        {
            var shelf = GetShelfBySerial(shelfInfo);

            shelf.RegisterChannelForController(SendingController, shelfInfo.Channel);

            var disk = FindDriveByDevice(device);

            if (disk != null)
            {
                disk.ShelfRow = shelf;
            }
            else
            {
                // With no exact match, a DS4486 shelf is searched for carrier positions 0, 1 and 2
                // by appending L and the position, so "1b.10" becomes "1b.10L0" through "1b.10L2".
                // Each drive found is linked with its position.
                if (!string.IsNullOrEmpty(shelfInfo.ShelfType) && shelfInfo.ShelfType.Equals("DS4486"))
                {
                    FindDriveByDeviceWithPosition(shelf, device, 0);
                    FindDriveByDeviceWithPosition(shelf, device, 1);
                    FindDriveByDeviceWithPosition(shelf, device, 2);
                }
                else if (!string.IsNullOrEmpty(shelfInfo.ShelfType))
                {
                    // Other shelves with a known type try the chunk-based key; a shelf with no
                    // type recorded gets no fallback search.
                    FindDriveByDeviceWithPosition(shelf, shelfInfo, device);
                }
            }
        }

        private bool FindDriveByDeviceWithPosition(ShelfRow shelf, string device, int position)
        {
            var deviceWithPosition = string.Format("{0}L{1}", device, position);
            var disk = FindDriveByDevice(deviceWithPosition);

            if (disk != null)
            {
                disk.ShelfRow = shelf;
                disk.PositionInCarrier = position;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Parses the text after the last dot; Int32.Parse throws if that text is not a whole
        /// number, and with no dot the whole string is parsed.
        /// </summary>
        private static int GetPositionFromDevice(string device)
        {
            return Int32.Parse(device.Substring(device.LastIndexOf(".") + 1));
        }

        /// <summary>
        /// Builds a key from the text before the first dot, the shelf's LocalAccessChunk and the
        /// position plus one. Device "1b.03.7" with chunk "2" gives key "1b.2L8", while
        /// PositionInCarrier is set to 7. The device must contain a dot, or Substring throws.
        /// </summary>
        private bool FindDriveByDeviceWithPosition(ShelfRow shelf, ShelfDetails shelfInfo, string device)
        {
            var address = device.Substring(0, device.IndexOf("."));

            var position = GetPositionFromDevice(device);
            // Reads driveCache directly and relies on the earlier FindDriveByDevice call in
            // AssignDiskToShelf to have built it; dictionary keys are unique, so at most one entry
            // matches.
            var driveWithPosition = driveCache.Where(k => k.Key.Equals(string.Format("{0}.{1}L{2}", address, shelfInfo.LocalAccessChunk, (position + 1)))).Select(k => k.Value).SingleOrDefault();

            if (driveWithPosition != null)
            {
                // A drive with a recorded shelf number is linked only if that number equals this
                // shelf's; a drive with no recorded number is linked too.
                if (!driveWithPosition.IsImportedShelfNumberNull())
                {
                    if (driveWithPosition.ImportedShelfNumber.Equals(shelfInfo.Number))
                    {
                        AssignShelfToDiskFoundByPosition(shelf, position, driveWithPosition);
                        return true;
                    }
                }
                else if (driveWithPosition.IsImportedShelfNumberNull())
                {
                    AssignShelfToDiskFoundByPosition(shelf, position, driveWithPosition);
                    return false;
                }
            }
            return false;

        }

        private void AssignShelfToDiskFoundByPosition(ShelfRow shelf, int position, PortableModel.DiskDriveRow driveWithPosition)
        {
            driveWithPosition.ShelfRow = shelf;
            driveWithPosition.PositionInCarrier = position;
        }

        #region Find Or Create Methods

        /// <summary>
        /// Shelves are keyed by serial, so shelves reported with the same serial share one row.
        /// </summary>
        private ShelfRow GetShelfBySerial(ShelfDetails shelfInfo)
        {
            return FindShelfBySerial(shelfInfo.SerialNumber) ?? MakeShelf(shelfInfo);
        }

        /// <summary>
        /// Creates a row with a zeroed DM shelf id and drive slot count under the sending
        /// controller's storage system, then adds it to shelfCache so the next lookup by the same
        /// serial returns it. Both callers reach this only after FindShelfBySerial, which has
        /// already built the cache.
        /// </summary>
        private ShelfRow MakeShelf(ShelfDetails shelfInfo)
        {
            var shelf = PortableModel.Shelf.NewShelfRow();
            shelf.ImportedSerialNumber = shelfInfo.SerialNumber;
            shelf.DM_ShelfId = default(int);
            shelf.DriveSlotCount = default(int);
            shelf.StorageSystemId = SendingController.StorageSystemId;
            PortableModel.Shelf.AddShelfRow(shelf);
            shelfCache[shelf.ImportedSerialNumber] = shelf;
            return shelf;
        }

        /// <summary>
        /// Device names for ESAS, IOM3 and IOM6 modules include the shelf number padded to two
        /// digits: channel "1b", shelf 3 and address 7 give "1b.03.7", while other modules give
        /// "1b.7". ModuleType must already be set by the module type line.
        /// </summary>
        private string DetermineDiskDevice(ShelfDetails shelfInfo, int diskAddress)
        {
            if (shelfInfo == null) throw new ArgumentNullException("shelfInfo");
            if (shelfInfo.ModuleType.Equals("ESAS") || shelfInfo.ModuleType.Equals("IOM3") || shelfInfo.ModuleType.Equals("IOM6"))
            {
                return string.Format("{0}.{1}.{2}", shelfInfo.Channel, shelfInfo.Number.ToString().PadLeft(2, '0'), diskAddress);
            }
            else
            {
                return string.Format("{0}.{1}", shelfInfo.Channel, diskAddress);
            }
        }

        /// <summary>
        /// Exact lookup by device string; returns null when the controller has no drive under that
        /// name.
        /// </summary>
        private PortableModel.DiskDriveRow FindDriveByDevice(string device)
        {
            InitializeDriveCacheIfRequired();
            return driveCache.ContainsKey(device) ? driveCache[device] : null;
        }

        private ShelfRow FindShelfBySerial(string serialNumber)
        {
            InitializeShelfCacheIfRequired();
            return shelfCache.ContainsKey(serialNumber) ? shelfCache[serialNumber] : null;
        }

        #endregion

        #region Cache Methods

        /// <summary>
        /// Maps every device name the sending controller has for each drive to that drive; when two
        /// drives report the same name, the later one wins. Built once, so drives added to the
        /// model afterwards are not seen.
        /// </summary>
        private Dictionary<string, PortableModel.DiskDriveRow> driveCache;
        private static Func<KeyValuePair<string, PortableModel.DiskDriveRow>, PortableModel.DiskDriveRow> dv;

        private void InitializeDriveCacheIfRequired()
        {
            if (driveCache != null) return;

            driveCache = new Dictionary<string, PortableModel.DiskDriveRow>();
            foreach (var driveRow in PortableModel.DiskDrive)
            {
                foreach (string device in driveRow.GetDevicesForController(SendingController))
            {
                driveCache[device] = driveRow;
            }
            }
        }


        /// <summary>
        /// Keyed by ImportedSerialNumber; built once from the model and kept current by MakeShelf.
        /// </summary>
        private Dictionary<string, ShelfRow> shelfCache = null;
        private void InitializeShelfCacheIfRequired()
        {
            if (shelfCache != null) return;
            shelfCache = new Dictionary<string, ShelfRow>();
            foreach (ShelfRow shelfRow in PortableModel.Shelf)
            {
                shelfCache[shelfRow.ImportedSerialNumber] = shelfRow;
            }
        }
        #endregion

        #endregion

        #region Helper Methods

        /// <summary>
        /// Matches the Line property rather than the handler's argument and runs the action only on
        /// success. Callers can therefore try patterns in order and stop at the first one that
        /// fits.
        /// </summary>
        private bool FoundAndHandled(Regex regex, Action<Match> action)
        {
            var match = regex.Match(Line);
            if (match.Success)
            {
                action(match);
            }
            return match.Success;
        }

        #endregion

        #region Ending Sections

        /// <summary>
        /// Only the shelf is dropped; the channel and its shelf list stay for later shelves and
        /// mapping lines.
        /// </summary>
        private void EndShelfSection()
        {
            currentShelf = null;
        }

        /// <summary>
        /// Dropping the shelf list means shelf mapping lines can refer only to shelves of the
        /// channel now open.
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
