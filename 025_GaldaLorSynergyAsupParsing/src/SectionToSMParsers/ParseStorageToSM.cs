/*
 * Reads a storage section line by line as a small state machine, linking channels named in the
 * text to shelves of the scenario model for the sending controller. Each line is read through
 * Line, which is null at end of input, and goes to whichever handler NextLineHandler holds. A
 * handler tries its patterns in order and may swap NextLineHandler to change state. There are
 * three states: waiting for a channel or disk line, inside a shelf block, and after a disk line
 * waiting for sec-name lines. Drives and shelves are found through dictionaries that are built on
 * first use and kept for the rest of the parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;


using GaldaLor.Synergy.Asup.Parsing.Expressions;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
   public class ParseStorageToSM : ParseAsupSectionsToSM
   {
      public ParseStorageToSM(AsupToSMParser parser, string storage) : base(parser, storage)
      {
         // Parsing starts in the state that waits for a channel or disk line.
         NextLineHandler = FindChannelLineOrDiskLine;
      }

      /// <summary>
      /// Outside any block, a channel line opens a shelf block and a disk line opens a device
      /// block. Lines that match neither are skipped and the state stays the same.
      /// </summary>
      private void FindChannelLineOrDiskLine(string line)
      {
         if (FoundAndHandledEOF())
         {
            return;
         }

         if (FoundAndHandledChannelLine())
         {
            return;
         }

         FoundAndHandledDiskLines();
      }

      /// <summary>
      /// Lines that match neither a shelf serial nor a drive are passed on with the same line. A
      /// new channel or disk line therefore ends this block and is handled at once.
      /// </summary>
      private void FindDriveLinesInShelfBlock(string line)
      {
         if (FoundAndHandledEOF())
         {
            return;
         }

         if (FoundAndHandledShelfSerialNumber())
         {
            return;
         }

         if (FoundAndHandledDriveLines())
         {
            return;
         }

         FindChannelLineOrDiskLine(line);
      }

      /// <summary>
      /// Sec-name lines register channels for the device remembered from the last disk line, and a
      /// further disk line starts a new device. Channel lines are not checked in this state.
      /// </summary>
      private void FindDeviceSecNameLines(string line)
      {
         if (FoundAndHandledEOF())
         {
            return;
         }

         if (FoundAndHandledSecNamesLines())
         {
            return;
         }

         FoundAndHandledDiskLines();
      }

      /// <summary>
      /// Every handler calls this first, so the regex matching never runs on a null Line.
      /// </summary>
      private bool FoundAndHandledEOF()
      {
         return Line == null;
      }

      private bool FoundAndHandledChannelLine()
      {
         // channel info
         return FoundAndHandled(Storage.ChannelIdentifier, match =>
         {
            currentChannel = match.Groups["channel"].Value;
            NextLineHandler = FindDriveLinesInShelfBlock;
         });
      }

      private bool FoundAndHandledShelfSerialNumber()
      {
         // shelf info
         return FoundAndHandled(Storage.ShelfSerialNumber, match =>
         {
            currentShelfSerialNumber = match.Groups["serial_number"].Value;
            // An N/A serial is cleared and the state stays in the shelf block, yet the match still
            // counts as handled.
            if (currentShelfSerialNumber.Equals("N/A"))
            {
               currentShelfSerialNumber = string.Empty;
               return;
            }
            else if (!string.IsNullOrEmpty(currentChannel) && !string.IsNullOrEmpty(currentShelfSerialNumber))
            {
               // The shelf block closes only when both a channel and a serial are known. An
               // unknown serial registers nothing but still returns to the outer state.
               FindShelfAndRegisterChannel();
               NextLineHandler = FindChannelLineOrDiskLine;
            }
            return;
         });
      }

      private void FindShelfAndRegisterChannel()
      {
         InitializeShelfCacheIfRequired();
         if (shelfCache.ContainsKey(currentShelfSerialNumber))
         {
            var shelf = shelfCache[currentShelfSerialNumber];
            shelf.RegisterChannelForController(SendingController.ImportedSystemID, currentChannel);
         }
      }

      private bool FoundAndHandledDriveLines()
      {
         return FoundAndHandled(Storage.DriveLine, match =>
         {
            if (!string.IsNullOrEmpty(currentChannel))
            {
               // Drive devices are looked up as channel.address. For example, channel 0a with
               // address 16 gives the key 0a.16.
               FindDiskDriveAndRegisterChannel(string.Format("{0}.{1}", currentChannel, match.Groups["address"].Value));
            }
         });
      }

      private void FindDiskDriveAndRegisterChannel(string device)
      {
         var drive = FindDiskDrive(device);
         // A registration happens only for physical drives that sit on a shelf. The channel
         // registered is currentChannel, not one taken from the device string.
         if (drive == null || !(drive is PhysicalDrive)) // drives can not be found from storage()
         {
            return;
         }
         if ((drive as PhysicalDrive).Shelf == null)
         {
            return;
         }
         (drive as PhysicalDrive).Shelf.RegisterChannelForController(SendingController.ImportedSystemID, currentChannel);
      }

      private bool FoundAndHandledDiskLines()
      {
         return FoundAndHandled(Storage.DiskDevice, match =>
         {
            currentDevice = match.Groups["device"].Value;
            currentChannel = match.Groups["channel"].Value;
            FindDiskDriveAndRegisterChannel(currentDevice);
            NextLineHandler = FindDeviceSecNameLines;
         });
      }

      private bool FoundAndHandledSecNamesLines()
      {
         return FoundAndHandled(Storage.SecName, match =>
         {
            // currentDevice is cleared after the first sec-name line that has a channel. Later
            // sec-name lines then look up an empty device name until the next disk line.
            currentChannel = match.Groups["channel"].Value;
            if (!string.IsNullOrEmpty(currentChannel))
            {
               FindDiskDriveAndRegisterChannel(currentDevice);
               currentDevice = string.Empty;
            }
         });
      }

      private Drive FindDiskDrive(string device)
      {
         InitializeDriveCacheIfRequired();
         if (driveCache.ContainsKey(device))
         {
            return driveCache[device];
         }
         else
         {
            return null;
         }
      }

      /// <summary>
      /// Runs the action only when the regex matches and returns whether it matched, so handlers
      /// can chain patterns with early returns.
      /// </summary>
      private bool FoundAndHandled(Regex regex, Action<Match> action)
      {
         Match match = regex.Match(Line);
         if (match.Success)
         {
            action.Invoke(match);
         }

         return match.Success;
      }

      private void InitializeDriveCacheIfRequired()
      {
         if (driveCache != null)
         {
            return;
         }

         // Each drive may add several device names for SendingController. A name shared by two
         // drives keeps the drive enumerated last.
         driveCache = new Dictionary<string, Drive>();
         foreach (var drive in ScenarioModel.OfType<Drive>())
         {
            var devices = drive.GetDevicesForController(SendingController);
            foreach (var device in devices)
            {
               driveCache[device] = drive;
            }
         }
      }

      private void InitializeShelfCacheIfRequired()
      {
         if (shelfCache != null)
         {
            return;
         }

         // Shelves are keyed by imported serial number, and a duplicate serial keeps the shelf
         // enumerated last.
         shelfCache = new Dictionary<string, Shelf>();
         foreach (var shelf in ScenarioModel.OfType<Shelf>())
         {
            shelfCache[shelf.ImportedSerialNumber] = shelf;
         }
      }

      /// <summary>
      /// Holds the channel from the latest channel, disk or sec-name line, and is shared across all
      /// states.
      /// </summary>
      private string currentChannel;

      private string currentShelfSerialNumber;

      private string currentDevice;

      private Dictionary<string, Drive> driveCache;

      private Dictionary<string, Shelf> shelfCache;
   }
}
