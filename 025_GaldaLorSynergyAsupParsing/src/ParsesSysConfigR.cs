/*
 * Reads SYSCONFIG-R text line by line as a three-state machine that walks aggregate, plex and RAID
 * group records, and writes what it finds onto rows of the portable model. An aggregate line looks
 * up the aggregate that the sending controller owns. A plex line records the plex number. RAID
 * group lines find or add a RaidGroup row, and disk lines update existing DiskDrive rows with
 * role, speed, capacities and RAID group. Fields carry the current aggregate, plex and RAID group
 * from one line to the next, so the lines must arrive in section order. A failed or partial
 * aggregate, or an unknown device that is not a partner or failed disk, raises a failure, and a
 * Virtual Switch line raises a refusal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using GaldaLor.Synergy.Asup.Parsing.Expressions;
using GaldaLor.Synergy.Model.Portability;
using static GaldaLor.Synergy.Model.Portability.PortableModel;

namespace GaldaLor.Synergy.Asup.Parsing {
    /// <summary>
    /// This class parses the SYSCONFIG-R section of an AutoSupport message.  The
    /// constructor builds everything; Parse() will throw an exception if there's a
    /// problem.
    /// </summary>
    public class ParsesSysConfigR : ParsesAsupSections
    {
        /// <summary>
        /// Maps each device name the sending controller uses to its DiskDrive row. It is built
        /// once, at the first disk lookup, so drive rows added after that are not found here.
        /// </summary>
        Dictionary<string, DiskDriveRow> driveCache;
        /// <summary>
        /// Id of the current aggregate, or 0 when the sending controller owns no aggregate by that
        /// name; 0 stops RAID group rows from being made.
        /// </summary>
        int aggregateId;
        /// <summary>
        /// Current plex number. It keeps its earlier value when a plex line carries no number, and
        /// it is both stored on new RAID group rows and used to find existing ones.
        /// </summary>
        int plexNumber;
        /// <summary>
        /// Id of the current RAID group, given to the non-spare disks that follow; 0 means none.
        /// </summary>
        int raidGroupId;
        string device;
        string role;
        decimal importedRightSizedCapacityKiB;
        decimal importedPhysicalCapacityKiB;
        decimal driveSpeed;

        /// <summary>
        /// Parse out a SYSCONFIG-R section, if there is one.
        /// </summary>
        /// <param name="parser"> Parser that originated this parse. </param>
        /// <param name="sysConfigR"> System Config R portion of this AutoSupport message. </param>
        public ParsesSysConfigR(AsupParser parser, string sysConfigR)
            : base(parser, sysConfigR)
        {
            // Parsing starts in the aggregate state, and each handler moves to the next state by
            // replacing NextLineHandler.
            NextLineHandler = LookForAggregateDetails;
        }
        /// <summary>
        /// Look for an aggregate record
        /// </summary>
        void LookForAggregateDetails(string line)
        {
            // Null lines are ignored in every state.
            if (line == null)
            {
                return;
            }
            ExtractAggregateDetail(line);
        }
        /// <summary>
        /// Look for a plex record
        /// </summary>
        void LookForPlexDetails(string line)
        {
            if (line == null)
            {
                return;
            }
            ExtractPlexDetail(line);
        }
        /// <summary>
        /// Look for a RAID group record
        /// </summary>
        void LookForRaidGroupDetails(string line)
        {
            if (line == null)
            {
                return;
            }
            ExtractRaidGroupAndDiskDetail(line);
        }
        void ExtractAggregateDetail(string line)
        {
            // A line that is not an aggregate record is tried as a plex record, so a plex line is
            // handled even while the parser is still waiting for an aggregate.
            Match match = Expressions.SysConfigR.AggregateMatcher.Match(line);
            if (match.Success == false)
            {
                ExtractPlexDetail(line);
                return;
            }
            string name = match.Groups["aggr_name"].Value.Trim();
            string status = match.Groups["status"].Value.Trim();
            // The status check throws before the aggregate id or the handler changes, so a failed
            // aggregate stops parsing at its own line.
            CheckAggregateStatusForFailed(name, status);
            GetAggregateRowAndAssignAggregateID(name);
            NextLineHandler = LookForPlexDetails;
        }
        void CheckAggregateStatusForFailed(string name, string status)
        {
            // Status is a comma list; each entry is trimmed and lower-cased before it is compared
            // whole, so "Failed" and " failed" both match.
            string[] statuses = status.ToLower().Split(",".ToCharArray()).Select(s => s.Trim()).ToArray();
            // Example: the status "online, raid_dp, partial" splits into online, raid_dp and
            // partial, and throws; "degraded" alone does not throw.
            if (statuses.Contains("failed") || statuses.Contains("partial"))
            {
                throw Messenger.MakeFailureException("Failed/Partial aggregate found: {0}", name);
            }
        }
        void GetAggregateRowAndAssignAggregateID(string aggregateName)
        {
            // Reset first, so an aggregate that this controller does not own leaves 0 rather than
            // the previous aggregate's id.
            aggregateId = 0;
            AggregateRow aggregate = Parser.Model.Aggregate.FindAggregateOwnedByController(aggregateName, SendingController.ControllerId);
            if (aggregate != null)
            {
                aggregateId = aggregate.AggregateId;
            }
        }
        void ExtractPlexDetail(string line)
        {
            Match match = Expressions.SysConfigR.PlexMatcher.Match(line);
            if (match.Success == false)
            {
                return;
            }
            // An empty plex_number group keeps the previous plexNumber.
            if (!string.IsNullOrEmpty(match.Groups["plex_number"].Value.Trim()))
            {
                plexNumber = Convert.ToInt32(match.Groups["plex_number"].Value.Trim());
            }
            NextLineHandler = LookForRaidGroupDetails;
        }
        void ExtractRaidGroupAndDiskDetail(string line)
        {
            // Both patterns run on every line, and a RAID group match wins over a disk match.
            Match raidGroupMatch = Expressions.SysConfigR.RaidGroupMatcher.Match(line);
            Match diskMatch = Expressions.SysConfigR.DiskMatcher.Match(line);

            if (raidGroupMatch.Success)
            {
                // A RAID group line with an empty rg_number leaves raidGroupId at its earlier
                // value.
                if (!string.IsNullOrEmpty(raidGroupMatch.Groups["rg_number"].Value.Trim()))
                {
                    int raidGroupNumber = Convert.ToInt32(raidGroupMatch.Groups["rg_number"].Value.Trim());
                    CreateRaidGroupRowIfNotExist(raidGroupNumber);
                }
            }
            else if (diskMatch.Success)
            {
                device = diskMatch.Groups["deviceName"].Value.Trim();
                role = diskMatch.Groups["role"].Value.Trim();
                driveSpeed = ConvertStringToDecimal(diskMatch.Groups["rpm"].Value.Trim());
                // Block counts are halved to get KiB; for example, used_blks 69536 gives 34768. An
                // empty or unparsable value becomes 0.
                importedRightSizedCapacityKiB = ConvertStringToDecimal(diskMatch.Groups["used_blks"].Value.Trim())/2;
                importedPhysicalCapacityKiB = ConvertStringToDecimal(diskMatch.Groups["phys_blks"].Value.Trim())/2;

                SetColumnsValueOfDiskDriveRow();
            }
            else
            {
                // Any other line may begin a new aggregate or plex, so after the Virtual Switch
                // check it goes back to aggregate detection. A line that matches nothing is
                // dropped.
                CheckLineForVirtualSwitchAndRefuseParsingIfSo(line);
                LookForAggregateDetails(line);
            }
        }
        decimal ConvertStringToDecimal(string value)
        {
            try
            {
                // Any parse failure yields 0 instead of stopping the section.
                return decimal.Parse(value);
            }
            catch (Exception)
            {
                return 0;
            }
        }
        void CreateRaidGroupRowIfNotExist(int raidGroupNumber)
        {
            // Without a known aggregate, no RAID group row is made and the disks that follow get
            // no RAID group.
            if (aggregateId == 0)
            {
                raidGroupId = 0;
                return;
            }

            // Lookup uses the aggregate, the current plex and the group number, so the same number
            // in another plex gets its own row.
            RaidGroupRow row = FindRaidGroupOnOurController(aggregateId, raidGroupNumber);
            if (row == null)
            {
                row = (RaidGroupRow)PortableModel.RaidGroup.NewRow();
                row.AggregateId = aggregateId;
                row.PlexNumber = plexNumber;
                row.RaidGroupNumber = raidGroupNumber;
                PortableModel.RaidGroup.AddRaidGroupRow(row);
            }

            raidGroupId = row.RaidGroupId;
        }
        RaidGroupRow FindRaidGroupOnOurController(int aggregateId, int raidGroupNumber)
        {
            IEnumerable<RaidGroupRow> raidGroups = PortableModel.RaidGroup.Cast<RaidGroupRow>();

            RaidGroupRow existingRaidGroup = raidGroups
                                    .Where(rg => (rg.AggregateId.Equals(aggregateId) && rg.PlexNumber.Equals(plexNumber)))
                                    .FirstOrDefault(rg => rg.RaidGroupNumber.Equals(raidGroupNumber));
            return existingRaidGroup;
        }

        void SetColumnsValueOfDiskDriveRow()
        {
            // Partner and failed disks are skipped entirely, so they never need a matching drive
            // row.
            if (role != "partner" && 
                role != "failed")
            {
                DiskDriveRow existingDrive = FindDiskDriveForDevice(device);
                if (existingDrive == null)
                {
                    throw Messenger.MakeFailureException("SYSCONFIG-R mentions unknown device {0}", device);
                }
                // The first RAID group recorded for a drive is kept. Spares, and disks outside a
                // known RAID group, leave it unchanged.
                if ((raidGroupId != 0) && 
                    (role != "spare") && 
                    (existingDrive.IsRaidGroupIdNull()))
                {
                    existingDrive.RaidGroupId = raidGroupId;
                }
                existingDrive.Role = role;
                // Example: an rpm of 15000 is stored as 15.
                existingDrive.ImportedDriveSpeed = driveSpeed / 1000;                
                existingDrive.ImportedRightSizedCapacity_KiB = importedRightSizedCapacityKiB;
                existingDrive.ImportedPhysicalCapacity_KiB = importedPhysicalCapacityKiB;
                // An owner that is already set is kept; only a drive with no owner is given to the
                // sending controller.
                if(existingDrive.IsOwningControllerIdNull())
                {
                    existingDrive.OwningControllerId = SendingController.ControllerId;
                }
            }
        }

        DiskDriveRow FindDiskDriveForDevice(string device)
        {
            InitializeDriveCacheIfRequired();

            if (driveCache.ContainsKey(device))
            {
                return driveCache[device];
            }

            // This is no longer an error.  In cases where a drive has failed
            // reconstruction and been removed, the sysconfig-r will no longer have
            // the information that would allow us to map the raid group to the 
            // disk drive.  Since the disk drive is no longer part of a raid group,
            // however, the relationship is still captured properly.
            return null;
        }
        void InitializeDriveCacheIfRequired()
        {
            if (driveCache != null)
            {
                return;
            }

            driveCache = new Dictionary<string, DiskDriveRow>();
            // A drive seen under several device names gets one entry per name. If two drives share
            // a name, the later row wins.
            foreach (DiskDriveRow drive in PortableModel.DiskDrive.Rows)
            {
                foreach (string dev in drive.GetDevicesForController(SendingController))
                {
                    driveCache[dev] = drive;
                }
            }
        }

        void CheckLineForVirtualSwitchAndRefuseParsingIfSo(string line)
        {
            if (line.Contains("Virtual Switch"))
            {
                throw Messenger.MakeRefusalException("Virtual Switches not supported");
            }
        }
    }   // ParsesSysConfigR
}   // GaldaLor.Synergy.Asup.Parsing
