/*
 * Sizes a storage system for a requested data capacity. It picks a drive and an external shelf for
 * a platform, works out the aggregates and the data, parity and spare drives each controller
 * needs, then splits those drives between the platform's internal slots and external shelves,
 * stacks and ports. The constructors choose a default drive and shelf from the compatibility
 * information, and WithDriveSize and AndShelfName can replace them in a chained style.
 * BuildOptions should be set before DetermineDriveShelfAndPortCounts is called. That call feeds
 * the aggregate plan and drive totals from DetermineInitialDriveCounts into
 * BuildResultsFromAggregateCreationInformationAndDriveCounts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Data;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.CommonMath.BuildSpec
{
    public class SystemSpecifier
    {
        /// <summary>
        /// Source of the platform, the supported drives and shelves, and their compatibility
        /// lookups; every sizing step reads from it, and it never changes after construction.
        /// </summary>
        private readonly StorageSystemCompatibilityInformation compatibilityInformation;
        
        public SystemSpecifier(StorageSystemCompatibilityInformation compatibilityInformation)
        {
            this.compatibilityInformation = compatibilityInformation;

            // Default choice: the drives from GetSuitableLargeMatchingDrives, with the first
            // compatible shelf that is also in the supported external list. Both First calls throw
            // when nothing matches, so construction fails instead of leaving the drive or shelf
            // unset.
            var defaultDrives = compatibilityInformation.GetSuitableLargeMatchingDrives();
            var supportedShelves = compatibilityInformation.GetCompatibleShelvesByDrives(defaultDrives);

            ExternalShelfModel = supportedShelves.First(s => compatibilityInformation.SupportedExternalShelves.Contains(s));
            DriveSummary = defaultDrives.First().GetCapacitySummary();

            // Fresh options; callers set flags such as mirroring, whole-shelf rounding and a
            // dedicated root aggregate before sizing.
            BuildOptions = new SystemBuildOptions();
        }

        public SystemSpecifier(BoundPlatformOSRow boundPlatform) : this(new StorageSystemCompatibilityInformation(boundPlatform))
        {
        }

        public SystemSpecifier(string model, string version) : this(new StorageSystemCompatibilityInformation(model,version))
        {
        }

        /// <summary>
        /// Takes every supported drive of exactly this marketing size and uses the first one's
        /// summary; First throws if the size is not supported. The shelf becomes the first
        /// compatible one other than the embedded shelf, or null if none remains, and sizing then
        /// returns null whenever external drives are needed. Returns the same object for chaining.
        /// </summary>
        public SystemSpecifier WithDriveSize(int marketingCapacity_GB)
        {
            var drivesWithThisSize = compatibilityInformation.SupportedDrives.Where(d => d.MarketingCapacity_GB == marketingCapacity_GB).ToList();
            DriveSummary = drivesWithThisSize.First().GetCapacitySummary();
            ExternalShelfModel = compatibilityInformation.GetCompatibleShelvesByDrives(drivesWithThisSize).FirstOrDefault(s => s != compatibilityInformation.SupportedEmbeddedShelf);
            
            return this;
        }

        /// <summary>
        /// Keeps the current drive size and picks the shelf by name among shelves that suit drives
        /// of that size and may serve as external shelves; Single throws when no shelf, or more
        /// than one, has that name. Call it after WithDriveSize when both are wanted, because
        /// WithDriveSize replaces the shelf again.
        /// </summary>
        public SystemSpecifier AndShelfName(string shelfName)
        {
            decimal cap_GB = DriveSummary.RawMarketingCapacity.Value;

            var drivesWithThisSize = compatibilityInformation.SupportedDrives.Where(d => d.MarketingCapacity_GB == cap_GB).ToList();

            var shelfModels = compatibilityInformation.GetCompatibleShelvesByDrives(drivesWithThisSize);
            ExternalShelfModel = shelfModels.Where(s => CanBeUsedAsExternalShelf(s,this.compatibilityInformation.BoundPlatform)).Single(s => s.ShelfName.Equals(shelfName));

            return this;
        }

        /// <summary>
        /// The embedded shelf is normally excluded from external choices, but platforms whose model
        /// name starts with FAS2240 accept every compatible shelf.
        /// </summary>
        private bool CanBeUsedAsExternalShelf(ShelfRow shelfModel,BoundPlatformOSRow boundPlatform)
        {
            if(boundPlatform.PlatformModelRow.Name.StartsWith("FAS2240"))
            {
                return true;
            }
            return shelfModel != compatibilityInformation.SupportedEmbeddedShelf;
        }

        public DriveSummary DriveSummary { get; private set; }

        public ShelfRow ExternalShelfModel { get; private set; }
        public ShelfRow EmbeddedShelfModel { get; private set; }

        public SystemBuildOptions BuildOptions { get; set; }

        /// <summary>
        /// Returns null at once for a mirroring conflict; otherwise the aggregate plan comes first,
        /// because its total drive count is what gets placed into internal slots and external
        /// shelves.
        /// </summary>
        public DriveShelfAndPortCountSummary DetermineDriveShelfAndPortCounts(GaldaLor.Synergy.CommonMath.Units.GiB dataCapacityRequired)
        {
            if(LocalSyncMirrorConflictDetected)
            {
                return null;
            }
            StorageSystemAggregateCreationInformation aggrInfo;
            DriveCountSummary driveCounts = DetermineInitialDriveCounts(dataCapacityRequired, out aggrInfo);

            return BuildResultsFromAggregateCreationInformationAndDriveCounts(aggrInfo,driveCounts);
        }

        /// <summary>
        /// Places drives into internal slots first and the rest onto external shelves, then fills
        /// in shelf, stack, port and read estimates. It writes ShelfRoundingSpareCount into the
        /// DriveCountSummary passed in.
        /// </summary>
        private DriveShelfAndPortCountSummary BuildResultsFromAggregateCreationInformationAndDriveCounts(StorageSystemAggregateCreationInformation aggrInfo,DriveCountSummary driveCounts)
        {
            // Without an external shelf the connection type falls back to the enum default; its
            // port count is then zero because no stacks are counted.
            ShelfConnectionType connectionType = ExternalShelfModel != null ? ExternalShelfModel.GetConnectionType() : default(ShelfConnectionType);
            int multiPathMultiplier = BuildOptions.MultiPathHighAvailability ? 2 : 1;

            // InternalSlots is zero on non-embedded platforms, so every drive goes external there.
            int internalDriveNeed = Math.Min(InternalSlots, driveCounts.TotalCount );

            // With whole-shelf rounding, partly filled internal slots are topped up with spares:
            // 12 slots and 8 drives give 4 rounding spares and an internal need of 12. The
            // external need then works out as max(0, 8 - 12) = 0, which is why that subtraction is
            // clamped.
            if(internalDriveNeed > 0 && internalDriveNeed < InternalSlots && BuildOptions.WholeDiskShelf)
            {
                driveCounts.ShelfRoundingSpareCount = InternalSlots - internalDriveNeed;
                internalDriveNeed = InternalSlots;
            }

            // SSDs of 200 GB or less on a platform whose embedded shelf is DS4246 are not placed
            // internally, so all of them go to external shelves.
            if(DriveSummary.DriveType == DriveType.SSD
               && DriveSummary.RawMarketingCapacity.Value <= 200M
               && compatibilityInformation.SupportedEmbeddedShelf?.ShelfName == "DS4246")
            {
                internalDriveNeed = 0;
            }

            int externalDriveNeed = Math.Max(0, driveCounts.TotalCount - internalDriveNeed);

            int externalShelfCount = 0;
            int externalStackCount = 0;

            if (externalDriveNeed > 0)
            {
                if (ExternalShelfModel == null)
                {
                    return null;
                }
                int maxShelvesPerStack = ShelfStackCompatibility.MaxShelves(ExternalShelfModel);

                // Shelves are rounded up, and with mirroring the shelf and stack counts are each
                // raised to an even number. For 50 external drives on 24-drive shelves with at
                // most 10 shelves per stack: ceil(50/24) = 3 shelves, made 4 by mirroring;
                // ceil(4/10) = 1 stack, made 2.
                externalShelfCount = (int)Math.Ceiling(((decimal)externalDriveNeed / ExternalDriveCountPerShelf));

                if (BuildOptions.LocalSyncMirror && externalShelfCount % 2 == 1)
                {
                    externalShelfCount++;
                }

                externalStackCount = (int)Math.Ceiling((decimal)externalShelfCount / maxShelvesPerStack);
                if (BuildOptions.LocalSyncMirror && externalStackCount % 2 == 1)
                {
                    externalStackCount++;
                }

                // Replaces any internal rounding value set above: with whole-shelf rounding it
                // counts the empty external bays, 4 * 24 - 50 = 46 in the example, otherwise zero.
                driveCounts.ShelfRoundingSpareCount = BuildOptions.WholeDiskShelf ? (externalShelfCount * ExternalShelfModel.TotalDriveCount) - (driveCounts.TotalCount - internalDriveNeed) : 0;
            }


            //Start - get an actual drive for the internal capacity
            DriveSummary internalCapacitySummary = null;

            // Looks for an embedded-shelf drive that matches the chosen one. An equal summary
            // (same size, type and speed) wins; otherwise the slowest supported drive of the same
            // marketing size is taken, and there may be none.
            if (internalDriveNeed > 0)
            {
                var internalDriveChoices = compatibilityInformation.SupportedDrivesByShelf[compatibilityInformation.SupportedEmbeddedShelf];

                if (internalDriveChoices.Where(d => d.GetCapacitySummary().Equals(this.DriveSummary)).Any())
                {
                    internalCapacitySummary = this.DriveSummary;
                }
                else
                {
                    var internalDriveCandidates = internalDriveChoices.Where(d => d.MarketingCapacity_GB == this.DriveSummary.RawMarketingCapacity.Value).OrderBy(d => d.DriveSpeed);

                    var internalDrive = internalDriveCandidates.FirstOrDefault();
                    if (internalDrive != null)
                    {
                        internalCapacitySummary = internalDrive.GetCapacitySummary();
                    }
                }
            }
            
            // Read performance is based on the slower of the chosen and internal drives; equal
            // speeds use the internal summary, and with no internal match the chosen drive is
            // used.
            DriveSummary effectiveDriveSummary = (internalCapacitySummary == null || this.DriveSummary.RotationalSpeed_kRPM < internalCapacitySummary.RotationalSpeed_kRPM)
                                                           ? this.DriveSummary
                                                  : internalCapacitySummary;

            // Only DataCount drives are multiplied by the per-drive read estimate.
            decimal estimatedAchieveableReads = driveCounts.DataCount * effectiveDriveSummary.GetRoughlyEstimatedRandomReadsAt20ms();

            
            // Ports consumed are stacks times 2 under multipath HA times controllers, for example
            // 2 stacks * 2 * 2 controllers = 8 ports. One internal shelf is counted whenever any
            // drive goes internal.
            return new DriveShelfAndPortCountSummary()
            {
                DriveCountSummary = driveCounts,

                ShelfAndPortCountSummary = new ShelfAndPortCountSummary()
                {
                    ExternalDiskCount = externalDriveNeed,
                    ExternalShelfCount = externalShelfCount,

                    InternalDiskCount = internalDriveNeed,
                    InternalShelfCount = internalDriveNeed > 0 ? 1 : 0,
                
                    ExternalStackCount = externalStackCount,
                    PortsConsumed = new Dictionary<ShelfConnectionType,int>(){{connectionType,externalStackCount*multiPathMultiplier* ControllerCount }}
                },
                RoughlyEstimatedRandomReadsFromDisk_IOPS = estimatedAchieveableReads,
                CreationInfo = aggrInfo
            };
        }

        /// <summary>
        /// Plans RAID-DP aggregates per controller and returns the summed drive counts, spares
        /// included; the per-controller plan is passed back through allAggrInfo.
        /// </summary>
        private DriveCountSummary DetermineInitialDriveCounts(GaldaLor.Synergy.CommonMath.Units.GiB dataCapacityRequired,out StorageSystemAggregateCreationInformation allAggrInfo)
        {
            RAID.RaidType defaultRaidType = RAID.RaidType.RAID_DP;
            int controllerCount = ControllerCount;
            // Each controller's root needs the platform's minimum root volume, but never less than
            // 5 GiB.
            Units.GiB perControllerDedicatedRootAggregateCapacity = (Units.GiB)Math.Max(5M, BoundPlatform.MinRootVolume_GiB);

            Dictionary<int,List<SingleAggregateCreationInformation>> aggregateBuildsByController = new Dictionary<int, List<SingleAggregateCreationInformation>>();
            for (int i = 0; i < controllerCount; i++)
            {
                aggregateBuildsByController[i] = new List<SingleAggregateCreationInformation>();
            }
            var aggregateBuilder = new AggregateSpecifier(BoundPlatform, this.DriveSummary);
            int numberOfAggregatesExpected;
            Units.GiB desiredDriveCountToMeetNeeds;
            int dedicatedRootDriveCount = 0;

            // With a dedicated root, one small root aggregate is sized once and its
            // AsDedicatedRoot form is added to each controller, so the data aggregates cover only
            // the requested capacity. Single throws if the root size yields anything but one
            // aggregate.
            if(BuildOptions.DedicatedRootAggregate)
            {
                //Dedicated root aggregate on each controller
                SingleAggregateCreationInformation creationInfo = aggregateBuilder.MeetYieldRequirement(perControllerDedicatedRootAggregateCapacity,defaultRaidType,BuildOptions.LocalSyncMirror).Single();
                dedicatedRootDriveCount = creationInfo.DriveCountSummary.TotalCount;

                foreach (var controllerUsed in Enumerable.Range(0, controllerCount))
                {
                    aggregateBuildsByController[controllerUsed].Add(creationInfo.AsDedicatedRoot());    
                }
                desiredDriveCountToMeetNeeds = dataCapacityRequired;
                numberOfAggregatesExpected = 1;

            }
            else
            {
                //No dedicated root aggregate on each controller
                //Accordingly, increase the desired capacity to make room for the root volume of each controller
                desiredDriveCountToMeetNeeds = dataCapacityRequired + (Units.GiB)((decimal)perControllerDedicatedRootAggregateCapacity * controllerCount);
                // Without dedicated roots, the root space is added to the data capacity, e.g. 1000
                // GiB with two controllers at 5 GiB each becomes 1010 GiB, and one aggregate per
                // controller is expected.
                numberOfAggregatesExpected = controllerCount;
            }

            var allAggregates = aggregateBuilder.MeetYieldRequirement(desiredDriveCountToMeetNeeds, defaultRaidType,BuildOptions.LocalSyncMirror).ToList();

            if (allAggregates.Count < numberOfAggregatesExpected)
            {
                //One or more aggregates hit the limit, whereas we want them balanced so if they can't be we should try to do that here
                allAggregates = aggregateBuilder.MeetYieldRequirement(desiredDriveCountToMeetNeeds / 2, defaultRaidType, BuildOptions.LocalSyncMirror).ToList();
                // Adding the list to itself duplicates the half-size aggregates, so their count
                // doubles and the two halves match.
                allAggregates.AddRange(allAggregates);
            }

            // A single controller takes every aggregate; otherwise the first aggregate goes to
            // controller 0 and all the rest to controller 1.
            if (controllerCount == 1)
            {
                aggregateBuildsByController[0].AddRange(allAggregates);
            }
            else
            {
                aggregateBuildsByController[0].Add(allAggregates[0]);
                aggregateBuildsByController[1].AddRange(allAggregates.Skip(1));
            }

            DriveCountSummary allDriveCounts = new DriveCountSummary(0, 0);
            // Spares are worked out per controller, and the lambda adds each controller's counts
            // into allDriveCounts as a side effect; ToList makes that run before the total is
            // returned.
            List<ControllerAggregateCreationInformation> controllerAggregateCreationInformation = aggregateBuildsByController.Values.Select(aggrList =>
            {
                var capacitySummaryForController = GetDriveCountSummaryIncludingPolicySpares(aggrList);
                allDriveCounts += capacitySummaryForController;

                return new ControllerAggregateCreationInformation(aggrList, capacitySummaryForController.PolicyBasedSpareCount);

            }).ToList();

            allAggrInfo = new StorageSystemAggregateCreationInformation(controllerAggregateCreationInformation);
            
            return allDriveCounts;
        }

        /// <summary>
        /// Dedicated root aggregates contribute their total only as DedicatedCount, while other
        /// aggregates add their full counts; policy spares are then set from the summed LiveCount.
        /// </summary>
        private DriveCountSummary GetDriveCountSummaryIncludingPolicySpares(IEnumerable<SingleAggregateCreationInformation> aggregates)
        {
            var summary = new DriveCountSummary(0, 0);

            foreach (var aggregate in aggregates)
            {
                if (aggregate.IsDedicatedRoot)
                {
                    summary += new DriveCountSummary(0, 0)
                    {
                        DedicatedCount = aggregate.DriveCountSummary.TotalCount
                    };
                }
                else
                {
                    summary += aggregate.DriveCountSummary;
                }
            }

            int multipathMultiplier = BuildOptions.LocalSyncMirror ? 2 : 1;
            // Embedded platforms with 1 to 12 internal slots whose live drives would not fill them
            // get a single spare; otherwise the spare rule applies, doubled under local mirroring.
            if (InternalSlots > 0 && InternalSlots <= 12 && summary.LiveCount < InternalSlots)
            {
                summary.PolicyBasedSpareCount = 1;
            }
            else
            {
                summary.PolicyBasedSpareCount = DetermineSparesCount(summary.LiveCount) * multipathMultiplier;    
            }

            return summary;
        }

        /// <summary>
        /// Spares must themselves be covered by the spare rule, so the count is iterated to a fixed
        /// point: start from the rule for the given drives, then recompute with those spares added
        /// until the result stops changing.
        /// </summary>
        private static int DetermineSparesCount(int totalDiskCount)
        {
            GaldaLor.Synergy.CommonMath.Spares.TR3838SpareCountCalculator sparesCalculator = new Spares.TR3838SpareCountCalculator();

            sparesCalculator.DriveCount = totalDiskCount;
            int sparesRequired;
            do
            {
                sparesRequired = sparesCalculator.QualifyingSparesRequired;
                sparesCalculator.DriveCount = totalDiskCount + sparesRequired;
            } while (sparesCalculator.QualifyingSparesRequired != sparesRequired);

            return sparesRequired;
        }

        /// <summary>
        /// Mirroring needs at least two controllers and a non-embedded platform; when that fails,
        /// sizing returns null.
        /// </summary>
        private bool LocalSyncMirrorConflictDetected
        {
            get
            {
                if (!BuildOptions.LocalSyncMirror)
                {
                    return false;
                }

                
                return  BoundPlatform.PlatformModelRow.IsEmbedded() || ControllerCount < 2;
                    
                
            }
        }
        private BoundPlatformOSRow BoundPlatform
        {
            get { return compatibilityInformation.BoundPlatform; }
        }
        private int ControllerCount
        {
            get
            {
                return BoundPlatform.PlatformModelRow.GetControllerCount();
            }
        }
        private int InternalSlots
        {
            // Only embedded platforms have internal slots, equal to their built-in shelf's drive
            // count.
            get { return BoundPlatform.PlatformModelRow.IsEmbedded() ? BoundPlatform.PlatformModelRow.ShelfRow.TotalDriveCount : 0; }
        }

        /// <summary>
        /// Zero without an external shelf; the sizing path returns before dividing by it in that
        /// case.
        /// </summary>
        private int ExternalDriveCountPerShelf{
            get{
                return ExternalShelfModel == null
                    ? 0
                    : ExternalShelfModel.TotalDriveCount;
            }
        }

        
    }
}
