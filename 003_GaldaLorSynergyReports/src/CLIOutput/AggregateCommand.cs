/*
 * Turns a controller's aggregates into a block of storage CLI lines, handling them in name order.
 * BuildCommand stores the controller in a field, and the AggregateCommands property reads that
 * field, so BuildCommand must run first. The storage system's C-mode flag picks one of two paths.
 * One path emits "aggr"/"snap" lines and the other emits "aggregate create/modify/add-disks"
 * lines. Both size their commands from the aggregate's smallest qualifying drive and append to one
 * shared StringBuilder, whose text is trimmed once at the end.
 */
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Reports.Util;
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace GaldaLor.Synergy.Reports.CLIOutput
{
    public class AggregateCommand : ICreateFilerCommand
    {
        /// <summary>
        /// Set on every BuildCommand call and read by every generator below, so one instance
        /// carries the last controller between calls.
        /// </summary>
        private Controller controller;
        public string BuildCommand(Controller controller)
        {
            this.controller = controller;

            return AggregateCommands;
        }

        private string AggregateCommands
        {
            get
            {
                var sb = new StringBuilder();

				// Exactly one path runs; the C-mode method's return value is not used, since its
				// lines already sit in sb.
				if(controller.StorageSystem.IsCMode)
				{
					CreateAggregateCommandCMode(sb);
				}
				else
				{
                	CreateAggregateCommand(sb);
				}

                // Trim drops the newline left by the final AppendLine, and returns an empty string
                // when no aggregate produced lines.
                return sb.ToString().Trim();
            }
        }
        
        private void CreateAggregateCommand(StringBuilder sb)
        {
            // Traditional volumes are skipped entirely in this path.
            controller.Aggregates.Where(aggr => !aggr.IsTradVolume)
                .OrderBy(aggr => aggr.Name)
                .ToList()
                .ForEach(aggr =>
                {
                  	// For hybrid aggregates, SSDs are excluded so that the data drives set -T, RPM
                  	// and size; the smallest right-sized capacity wins.
                  	var drive = aggr.IsHybrid ?  aggr.Drives.Where(d => d.DriveClass != DriveType.SSD).OrderBy(d => d.CapacitySummary.RightSizedCapacity.Value).FirstOrDefault() : aggr.Drives.OrderBy(d => d.CapacitySummary.RightSizedCapacity.Value).FirstOrDefault();
                   
					// An aggregate without a qualifying drive emits nothing, not even its snap
					// reserve lines.
					if(drive != null)
					{
						var driveType = GetDriveTypeAndRPMForDrive(drive);                    
						
	                    var raidType = aggr.RAIDType.ToString().ToLower();
	                    var mirror = aggr.IsSyncMirrored ? " -m" : string.Empty;                 
	                    var driveSize = Util.Util.GetDriveSizeForAggregateCommands(drive);
						var snapLock = aggr.SnapLock != SnapLockType.None ? string.Format(" -L {0}", aggr.SnapLock.ToString().ToLower()) : string.Empty;
	                    // Hybrid aggregates use IntendedDriveCount, because Drives also holds the
	                    // SSD cache drives; others count every drive in Drives.
	                    var driveCount = aggr.IsHybrid ? aggr.IntendedDriveCount : aggr.Drives.Count;
								                    
	                    // A dedicated root aggregate is not created here; only disks beyond the
	                    // first three are added to it.
	                    if(aggr.IsDedicatedRoot)
	                    {
	                        // Counts both plexes when mirrored; e.g. two raid groups of 4 drives,
	                        // mirrored, gives 16 - 3 = 13 disks added, while 3 or fewer adds
	                        // nothing.
	                        var addDisks = GetNumberOfdisksInAggregate(aggr) - 3;
	                        if(addDisks > 0)
	                        {
	                            // The raidsize option is set before the add so that the new raid
	                            // group takes that size.
	                            sb.AppendLine(GenerateAggregateUpdateRGSizeCommand(aggr.Name, aggr.RaidSize));
	                            sb.AppendLine(GenerateAggregateAddCommand(aggr.Name, mirror, driveType.Item1, aggr.RaidSize.ToString(), raidType, driveType.Item2, addDisks, driveSize));
	                        }
	                    }
	                    else
	                    {
	                        sb.AppendLine(GenerateAggregateCreateCommand(aggr, mirror, driveType.Item1, raidType, driveType.Item2, driveCount, driveSize, aggr.AggrType,snapLock));
	                    }
	
	                    // Runs for every aggregate that has a drive, dedicated root included, even
	                    // when no create or add line was written.
	                    AggregateSnapReserveCommand(sb, aggr);
	
	                    if(aggr.IsHybrid)
	                    {
	                        AggregateHybridOptionCommand(sb, aggr);
							
							// The smallest SSD sizes the cache add, which passes empty rgsize and
							// RPM so that neither -r nor -R appears.
							var cacheDrive = aggr.Drives.Where(d => d.DriveClass == DriveType.SSD).OrderBy(d => d.CapacitySummary.RightSizedCapacity.Value).FirstOrDefault();
							
	                        sb.AppendLine(GenerateAggregateAddCommand(aggr.Name, mirror, DriveType.SSD.ToString(), string.Empty, raidType, string.Empty, aggr.IntendedCacheDriveCount, Util.Util.GetDriveSizeForAggregateCommands(cacheDrive)));
	
	                    }
					}
                });
        }
		
		/// <summary>
		/// Returns the type name for -T and an optional RPM switch. Only FC physical drives are
		/// renamed FCAL and get an RPM, for example 15 kRPM gives " -R 15000" with no digit
		/// grouping. Other drives get an empty RPM, and non-physical drives a null
		/// type.
		/// </summary>
		private Tuple<string, string> GetDriveTypeAndRPMForDrive(Drive drive)
		{
			var driveType = drive is PhysicalDrive ? (drive as PhysicalDrive).PhysicalModelIfKnown.DriveType : null;

                    var rpm = string.Empty;
                    if (drive is PhysicalDrive && driveType == "FC")
                    {
                        driveType = "FCAL";
                        rpm = string.Format(CultureInfo.InvariantCulture, " -R {0:F0}", drive.CapacitySummary.RotationalSpeed_kRPM * 1000);
                    }

			return Tuple.Create<string,string>(driveType, rpm);
		}

        /// <summary>
        /// Sums GetNumberOfdisksInRaidGroup over all raid groups, so mirrored aggregates count
        /// double.
        /// </summary>
        private int GetNumberOfdisksInAggregate(Aggregate aggr)
        {
            int diskCount = 0;
            aggr.RaidGroups.ToList().ForEach(raidGroup =>
            {
                diskCount += GetNumberOfdisksInRaidGroup(raidGroup);
            });
            return diskCount;
        }
        
        private int GetNumberOfdisksInRaidGroup(RaidGroup raidGroup)
        {
            // Sync-mirrored aggregates hold two copies of each group, hence the factor 2.
            var mirroredMultiplier = raidGroup.Aggregate.IsSyncMirrored ? 2 : 1;
            return raidGroup.Drives.Count * mirroredMultiplier;
        }
        
        /// <summary>
        /// Each optional part is pre-formatted with its own leading space, or empty; rgsize becomes
        /// " -r N" only when non-empty, and the tail is count@size, e.g. "13@" plus the drive size.
        /// </summary>
        private string GenerateAggregateAddCommand(string aggrName, string mirror, string diskType, string rgsize, string raidType, string rpm, int diskCount, string driveSize)
        {
            return string.Format("aggr add {0}{1} -T {2}{3} -g new -t {4}{5} {6}@{7}", 
                                    aggrName, 
                                    mirror, 
                                    diskType, 
                                    !string.IsNullOrEmpty(rgsize) ? string.Format(" -r {0}", rgsize) : string.Empty, 
                                    raidType, 
                                    rpm, 
                                    diskCount, 
                                    driveSize);
        }

        private string GenerateAggregateAddCommand(string aggrName, int diskCount, string driveSize)
        {
            return string.Format("aggr add {0} {1}@{2}", aggrName, diskCount, driveSize);
        }

        private string GenerateAggregateCreateCommand(Aggregate aggr, string mirror, string diskType, string raidType, string rpm, int diskCount, string driveSize, AggregateType  aggrType, string snapLock)
        {  
        	// The ONTAP version comes from the bound platform's release row; releases below 8.0
        	// get no -B block-format flag.
        	var ontapVer = OntapVersion.FromVersionString(aggr.Controller.StorageSystem.BoundPlatformIfKnown.OperatingSystemReleaseRow.Version);
            
        	if (ontapVer < (OntapVersion)"8.0")
            {
                return string.Format("aggr create {0}{1} -T {2} -r {3} -t {4}{5} {6}@{7}{8}", 
                                                aggr.Name, 
                                                mirror, 
                                                diskType, 
                                                aggr.RaidSize, 
                                                raidType, 
                                                rpm, 
                                                diskCount, 
                                                driveSize,
												snapLock);
            }
            else
            {
                // 8.0 and later add " -B 64" for Large64Bit aggregates and " -B 32" for every
                // other type; the SnapLock switch always goes last.
                return string.Format("aggr create {0}{1} -T {2} -r {3} -t {4}{5}{6} {7}@{8}{9}", 
                                                aggr.Name, 
                                                mirror, 
                                                diskType, 
                                                aggr.RaidSize, 
                                                raidType, 
                                                rpm,
                                                aggrType == AggregateType.Large64Bit ? " -B 64" : " -B 32", 
                                                diskCount, 
                                                driveSize,
												snapLock);
            }
        }
        
        private string GenerateAggregateUpdateRGSizeCommand(string aggrName, int rgsize)
        {
            return string.Format("aggr options {0} raidsize {1}", aggrName, rgsize);
        }

        private void AggregateSnapReserveCommand(StringBuilder sb, Aggregate aggr)
        {
            // SnapReserve is a fraction, scaled to a whole percent, e.g. 0.05 gives "5"; a reserve
            // of exactly zero also sets the snapshot schedule to 0 0 0.
            sb.AppendLine(String.Format("snap reserve -A {0} {1}", aggr.Name, Math.Round(aggr.SnapReserve.Value * 100)));
            if (aggr.SnapReserve == 0)
            {
                sb.AppendLine(String.Format("snap sched -A {0} 0 0 0", aggr.Name));
            }
        }

        private void AggregateHybridOptionCommand(StringBuilder sb, Aggregate aggr)
        {
            // Only called for hybrid aggregates, so in practice this writes "on".
            sb.AppendLine(string.Format("aggr options {0} hybrid_enable {1}", aggr.Name, aggr.IsHybrid ? "on" : "off"));
        }
		
		private string CreateAggregateCommandCMode(StringBuilder sb)
        {
			// Aggregates with a "root" option, dedicated root aggregates and those containing the
			// root volume get no commands in this mode.
			controller.Aggregates.Where(aggr => !aggr.Options.ContainsKey("root") && !aggr.IsDedicatedRoot && !aggr.ContainsRootVolume())
                .OrderBy(aggr => aggr.Name)
                .ToList()
                .ForEach(aggr =>
                {
                   	var drive = aggr.IsHybrid ?  aggr.Drives.Where(d => d.DriveClass != DriveType.SSD).OrderBy(d => d.CapacitySummary.RightSizedCapacity.Value).FirstOrDefault() : aggr.Drives.OrderBy(d => d.CapacitySummary.RightSizedCapacity.Value).FirstOrDefault();
                    
					if(drive != null)
					{
						var driveType = GetDriveTypeAndRPMForDrive(drive);
	
						var raidType = aggr.RAIDType.ToString().ToLower();
	                    var driveSize = Util.Util.GetDriveSizeForAggregateCommands(drive);
						var driveCount = aggr.IsHybrid ? aggr.IntendedDriveCount : aggr.Drives.Count;
	
	                    // Uses the controller name as the node; unlike the other path, it writes
	                    // no mirror, RPM or SnapLock switch.
	                    sb.AppendLine(string.Format("aggregate create -aggregate {0} -nodes {1} -diskcount {2} -disktype {3} -disksize {4} -raidtype {5} -maxraidsize {6} -block-type {7}",
	                        aggr.Name, controller.Name, driveCount, driveType.Item1, driveSize,
	                        raidType, aggr.RaidSize, aggr.AggrType == AggregateType.Large64Bit ? "64-bit" : "32-bit"));
						   
	                    AggregateSnapReserveCommandCMode(sb, aggr);
	
	                    if(aggr.IsHybrid)
	                    {
	                        AggregateHybridOptionCommandCMode(sb, aggr);
							
	                        AddSSDDisksCommandCMode(sb, aggr);
	
	                    }
					}
                });
            return sb.ToString();
        }

        private void AggregateSnapReserveCommandCMode(StringBuilder sb, Aggregate aggr)
        {
			// Same percent rounding as the other path, but with no schedule line for a zero
			// reserve.
			sb.AppendLine(string.Format("aggregate modify -aggregate {0} -percent-snapshot-space {1}",aggr.Name, Math.Round(aggr.SnapReserve.Value * 100)));
        }

        private void AggregateHybridOptionCommandCMode(StringBuilder sb, Aggregate aggr)
        {
            // Writes "true", because this is only reached when IsHybrid is set.
            sb.AppendLine(string.Format("aggregate modify -aggregate {0} -hybrid_enabled {1}", aggr.Name, aggr.IsHybrid.ToString().ToLower()));
        }
		
		private void AddSSDDisksCommandCMode(StringBuilder sb, Aggregate aggr)
        {
            // Adds IntendedCacheDriveCount SSDs as a new raid group; the disk type is written as
            // the enum name.
            sb.AppendLine(string.Format("aggregate add-disks -aggregate {0} -disktype {1} -diskcount {2} -raidgroup new", aggr.Name, DriveType.SSD, aggr.IntendedCacheDriveCount));
		}
    }
}
