/*
 * Registers each unowned disk listed in the section as a device of the sending controller,
 * creating a PhysicalDrive for serial numbers not yet known. Every line goes through
 * HandleAllLines, and lines that don't match the unowned disk pattern are ignored. Before any
 * lookup by serial number, ParserHelper's drive cache is initialized for the storage system.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using GaldaLor.Synergy.Asup.Parsing.Expressions;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
  public class ParseUnownedDisksToSM: ParseAsupSectionsToSM
  {
    #region Constructors

      public ParseUnownedDisksToSM(AsupToSMParser parser, string unownedDisks) : base(parser, unownedDisks)
    {
      NextLineHandler = HandleAllLines;
    }

    #endregion

      #region Private Methods

      internal void HandleAllLines(String line)
      {
        if(line == null) return;

        this.ParserHelper.InitializeDriveCache(SendingController.StorageSystem);
        
        Match match = UnownedDisks.UnownedDiskMatcher.Match(line);
        if(!match.Success)
        {
          return;
        }

        string serialNumber = match.Groups["serial"].Value.Trim();

        // A disk whose serial reads Not available is reported as failed and is not registered.
        if(serialNumber.Contains("Not available"))
        {
          Messenger.AddWarning("Failed disk drive detected: {0}", match.Groups["device"].Value);
          return;
        }
        // Spaces are removed before the lookup, so "AB 12 CD" and "AB12CD" find the same drive.
        serialNumber = serialNumber.Replace(" ", String.Empty);

        Drive drive;
        bool driveAlreadyExists;
        // An unknown serial surfaces as KeyNotFoundException, which is handled here as a new
        // drive.
        try
        {
          drive = this.ParserHelper.GetDriveBySerialNumber(serialNumber);
          driveAlreadyExists = true;
        }
        catch (KeyNotFoundException)
        {
          driveAlreadyExists = false;
          drive = new PhysicalDrive
          {
            StorageSystem = SendingController.StorageSystem,
            ImportedSerialNumber = serialNumber
          };
        }

        var newDevice = match.Groups["device"].Value.Trim();
        // A role already set by another section is kept; only a blank role becomes unowned.
        if(string.IsNullOrEmpty(drive.Role))
        {
          drive.Role = "unowned";
        }

        drive.RegisterDeviceForController(SendingController, newDevice);

        // Only new drives are added to the serial map, and only after the device has been
        // registered.
        if(!driveAlreadyExists)
        {
          this.ParserHelper.AddDriveToListOfDrivesBySerialNumber(drive.ImportedSerialNumber, drive);
        }
      }

      private void CheckLineForVirtualSwitchAndRefuseParsingIfSo(string line)
      {
        if(line.Contains("Virtual Switch"))
        {
          throw Messenger.MakeRefusalException("Virtual Switches not supported");
        }
      }
      #endregion

  }
}
