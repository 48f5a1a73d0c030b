/*
 * Walks the sysconfig -r text line by line as a three-state reader, filling in role, speed,
 * capacities, raid group, owning controller and shelf for drives already in the scenario model.
 * NextLineHandler starts on aggregate lines. An aggregate line switches it to plex lines, and a
 * plex line switches it to raid group lines. In that last state, any line that is neither a raid
 * group nor a disk line is fed back into aggregate matching, which itself falls back to plex
 * matching. The current aggregate, plex number and raid group stay in fields between lines, so
 * each disk line is attached to the group named by the lines above it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GaldaLor.Synergy.Asup.Parsing.Expressions;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers
{
  public class ParseSysConfigRToSM: ParseAsupSectionsToSM
  {
      #region Constructor

      public ParseSysConfigRToSM(AsupToSMParser parser, string sysConfigR) : base(parser, sysConfigR)
      {
        NextLineHandler = LookForAggregateDetails;
      }

      #endregion

      #region Private Methods

      private void LookForAggregateDetails(string line)
      {
        if(line == null) return;
        ExtractAggregateDetail(line);
      }

      private void LookForPlexDetails(string line)
      {
        if(line == null) return;
        ExtractPlexDetail(line);
      }

      private void LookForRaidGroupDetails(string line)
      {
        if(line == null) return;
        ExtractRaidGroupAndDiskDetail(line);
      }

      /// <summary>
      /// A line that doesn't match is tried as a plex line, so a plex header still moves the reader
      /// on. A matching line first throws on failed or partial status and then looks up the
      /// aggregate for the sending controller. aggregate can become null here if none is found, and
      /// later raid group lines then get no group.
      /// </summary>
      private void ExtractAggregateDetail(string line)
      {
        Match match = SysConfigR.AggregateMatcher.Match(line);
        if(!match.Success)
        {
          ExtractPlexDetail(line);
          return;
        }

        string aggregateName = match.Groups["aggr_name"].Value.Trim();
        string aggregateStatuses = match.Groups["status"].Value.Trim();
        CheckAggregateStatusForFailed(aggregateName, aggregateStatuses);

        aggregate = ParserHelper.FindAggregateOwnedByController(SendingController.ImportedSystemID, aggregateName);

        NextLineHandler = LookForPlexDetails;
      }

      private void CheckAggregateStatusForFailed(string name, string status)
      {
        // Example: "Online, RAID_DP, Failed" is lowercased and split into online, raid_dp and
        // failed, so the check throws; only whole comma-separated words count.
        var statuses = status.ToLower().Split(",".ToCharArray()).Select(s => s.Trim()).ToArray();
        if (statuses.Contains("failed") || statuses.Contains("partial"))
        {
          throw Messenger.MakeFailureException("Failed/Partial aggregate found: {0}", name);
        }
      }

      private void ExtractPlexDetail(string line)
      {
        Match match = SysConfigR.PlexMatcher.Match(line);
        // An empty plex number keeps the value from the previous plex line; a non-numeric one
        // would make Convert.ToInt32 throw.
        if(!match.Success) return;
        if(!string.IsNullOrEmpty(match.Groups["plex_number"].Value.Trim()))
        {
          plexNumber = Convert.ToInt32(match.Groups["plex_number"].Value.Trim());
        }

        NextLineHandler = LookForRaidGroupDetails;
      }

      private void ExtractRaidGroupAndDiskDetail(string line)
      {
        Match rgMatch = SysConfigR.RaidGroupMatcher.Match(line);
        Match diskMatch = SysConfigR.DiskMatcher.Match(line);
        // Raid group matching is tested first, so a line matching both patterns is treated as a
        // raid group line.
        if(rgMatch.Success)
        {
          if(!string.IsNullOrEmpty(rgMatch.Groups["rg_number"].Value.Trim()))
          {
            int raidGroupNumber = Convert.ToInt32(rgMatch.Groups["rg_number"].Value.Trim());
            CreateRaidGroupIfNotExist(raidGroupNumber);

            //Record the RG status
            if(aggregate != null && aggregate.IsHybrid)
            {
              // A non-null aggregate means CreateRaidGroupIfNotExist has just set raidGroup, so
              // its Identifier can be read here.
              this.Parser.HybridAggregatesRaidGroupStatus.Add(raidGroup.Identifier.ToString(), rgMatch.Groups["rg_status"].Value.Trim());
            }
          }
        }
        else if(diskMatch.Success)
        {
          device = diskMatch.Groups["deviceName"].Value.Trim();
          role = diskMatch.Groups["role"].Value.Trim();
          driveSpeed = ConvertStringToDecimal(diskMatch.Groups["rpm"].Value.Trim());
          // Block counts are halved to give KiB, e.g. 2000 used blocks gives 1000 KiB; a count
          // that can't be parsed becomes 0.
          importedRightSizedCapacityKiB = ConvertStringToDecimal(diskMatch.Groups["used_blks"].Value.Trim()) / 2;
          importedPhysicalCapacityKiB = ConvertStringToDecimal(diskMatch.Groups["phys_blks"].Value.Trim()) / 2;

          // Properties are set before the shelf lookup. For partner or failed roles only the shelf
          // step has any effect.
          SetDriveProperties();
          FindMatchingShelfAndAssignToDrive();
        }
        else
        {
          // Outside raid group and disk lines, a Virtual Switch line aborts the whole parse with a
          // refusal. Any other line is retried as an aggregate header, which is how the reader
          // moves on to the next aggregate or plex.
          CheckLineForVirtualSwitchAndRefuseParsingIfSo(line);

          LookForAggregateDetails(line);
        }
      }

      /// <summary>
      /// Any parse failure, including an empty group, yields 0 instead of an exception, e.g. ""
      /// gives 0 and "15000" gives 15000.
      /// </summary>
      private decimal ConvertStringToDecimal(string value)
      {
        try
        {
          return decimal.Parse(value);
        }
        catch (Exception)
        {
          return 0;
        }
      }

      /// <summary>
      /// A new group is created only when no matching group exists; raidGroup is then set to the
      /// found or created group.
      /// </summary>
      private void CreateRaidGroupIfNotExist(int raidGroupNumber)
      {
        // Without an aggregate no group can be found or created, and raidGroup is cleared so later
        // disks don't land in the previous aggregate's group.
        if(aggregate == null)
        {
          raidGroup = null;
          return;
        }
        var rg = FindRaidGroupOnOurController(aggregate.Name, raidGroupNumber);

        if(rg == null)
        {
          // A new group takes its plex number from the most recent plex line.
          rg = new RaidGroup();
          rg.Aggregate = aggregate;
          rg.PlexNumber = plexNumber;
          rg.RaidGroupNumber = raidGroupNumber;
        }

        raidGroup = rg;
      }

      /// <summary>
      /// Matches groups of the sending controller by aggregate name, the current plexNumber field
      /// and group number, and returns the first match or null.
      /// </summary>
      private RaidGroup FindRaidGroupOnOurController(string aggregateName, int raidGroupNumber)
      {
        var rgs = from r in ScenarioModel.OfType<RaidGroup>()
                  where r.Aggregate.Controller.ImportedSystemID.Equals(SendingController.ImportedSystemID)
                  select r;
        var rg = (from r in rgs where r.Aggregate.Name.Equals(aggregateName) && r.PlexNumber.Equals(plexNumber) select r).
          FirstOrDefault(rgroup => rgroup.RaidGroupNumber.Equals(raidGroupNumber));
        return rg;
      }

      /// <summary>
      /// Partner and failed disks are left untouched, and unknown devices throw. A drive keeps any
      /// raid group it already has, and spares never get one. Speed is stored divided by 1000, e.g.
      /// 7200 gives 7.2. The owning controller is only filled in when it is unset.
      /// </summary>
      private void SetDriveProperties()
      {
        if(role == "partner" || role == "failed")
          return;
        Drive drive = FindDiskDriveForDevice(device);
        if(drive == null)
        {
          throw Messenger.MakeFailureException("SYSCONFIG-R mentions unknown device {0}", device);
        }
        if(raidGroup != null && (role != "spare" && drive.RaidGroup == null))
        {
          drive.RaidGroup = raidGroup;
        }
        drive.Role = role;
        drive.ImportedDriveSpeed = driveSpeed / 1000;
        drive.ImportedRightSizedCapacity_KiB = importedRightSizedCapacityKiB;
        drive.ImportedPhysicalCapacity_KiB = importedPhysicalCapacityKiB;
        if(drive.OwningController == null)
        {
          drive.OwningController = SendingController;
        }
      }

      private Drive FindDiskDriveForDevice(string device)
      {
        InitializeDriveCacheIfRequired();

        if(driveCacheByDevice.ContainsKey(device))
        {
          return driveCacheByDevice[device];
        }
        return null;
      }

      /// <summary>
      /// Built once per parser instance from every drive in the scenario model, mapping each device
      /// name the drive has for the sending controller to that drive. If two drives share a name,
      /// the later one wins. Drives added after the first lookup are not seen.
      /// </summary>
      private void InitializeDriveCacheIfRequired()
      {
        if(driveCacheByDevice != null) return;

        driveCacheByDevice = new Dictionary<string, Drive>();

        foreach(Drive drive in ScenarioModel.OfType<Drive>())
        {
          var devices = drive.GetDevicesForController(SendingController);

          foreach(string device in devices)
          {
            driveCacheByDevice[device] = drive;
          }
        }
      }

      private void CheckLineForVirtualSwitchAndRefuseParsingIfSo(string line)
      {
        if(line.Contains("Virtual Switch"))
        {
          throw Messenger.MakeRefusalException("Virtual Switches not supported");
        }
      }

      /// <summary>
      /// A drive that is not a PhysicalDrive, including a missing one, is left alone. A shelf
      /// number that is unique across the whole model wins. Otherwise the shelf must be unique
      /// within the stack holding the device, and if neither lookup is unique the drive's shelf
      /// stays as it was.
      /// </summary>
      private void FindMatchingShelfAndAssignToDrive()
      {
        var drive = FindDiskDriveForDevice(device);
        {
          if(drive is PhysicalDrive)
          {
            var phyDrive = drive as PhysicalDrive;
            if(phyDrive != null)
            {
              IEnumerable<Shelf> shelves = Parser.ScenarioModel.OfType<Shelf>().Where(s => s.Number.Equals(phyDrive.ImportedShelfNumber));
              if(shelves.Count() == 1)
              {
                phyDrive.Shelf = shelves.Single();
                return;
              }
              var stackDetail = Parser.FindStackDetailForDiskDevice(device);
              if(stackDetail != null)
              {
                var desiredShelves = stackDetail.Stack.Shelves.Where(s => s.Number.Equals(phyDrive.ImportedShelfNumber));
                if(desiredShelves.Count() == 1)
                {
                  phyDrive.Shelf = desiredShelves.Single();
                }
              }
            }
          }
        }
      }
      #endregion

      #region Private Fields

      /// <summary>
      /// Filled lazily by InitializeDriveCacheIfRequired; null means it has not been built yet.
      /// </summary>
      private Dictionary<string, Drive> driveCacheByDevice;
      /// <summary>
      /// State carried between lines: the current aggregate, plex and raid group, set by the header
      /// handlers and read when disk lines arrive.
      /// </summary>
      private Aggregate aggregate;
      private int plexNumber;
      private RaidGroup raidGroup;
      /// <summary>
      /// Values from the latest disk line, handed to SetDriveProperties and to shelf matching.
      /// </summary>
      private string device;
      private string role;
      private decimal importedRightSizedCapacityKiB;
      private decimal importedPhysicalCapacityKiB;
      private decimal driveSpeed;

      #endregion
    }
}
