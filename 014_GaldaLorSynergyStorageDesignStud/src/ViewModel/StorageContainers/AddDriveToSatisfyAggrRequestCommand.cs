/*
 * Adds external shelves to a storage system so that an aggregate has enough drives of its intended
 * size in each plex pool, then rebuilds the aggregate's RAID groups. A string parameter equal to
 * "true" in any letter case selects the cache-drive size and count; any other string selects the
 * data-drive figures. CanExecute turns the command on only when some pool is still short after
 * counting the aggregate's own matching drives and the matching spares in that pool. Execute works
 * out the same shortfall, rounds it up to whole shelves of one matching shelf type for each pool,
 * and assigns the new drives to that pool. The shortfall helpers key their dictionaries by pool
 * number, from 0 to the aggregate's required plex count minus one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ModelSupport;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;
using System.Windows;
using GaldaLor.Synergy;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.StorageContainers
{
    public class AddDriveToSatisfyAggrRequestCommand : CommandWithUndoSupport
    {
        /// <summary>
        /// Bindable aggregate that the command works on; it defaults to null, which keeps
        /// CanExecute false.
        /// </summary>
        public static readonly DependencyProperty AggrProperty =
            DependencyProperty.Register("Aggr", typeof(Aggregate), typeof(AddDriveToSatisfyAggrRequestCommand),
                                        new UIPropertyMetadata(null));

        public Aggregate Aggr
        {
            get { return (Aggregate)GetValue(AggrProperty); }
            set { SetValue(AggrProperty, value); }
        }

        public override bool CanExecute(object parameter)
        {
            // A non-string parameter or an unset aggregate turns the command off before any
            // aggregate member is read.
            if (!(parameter is string) || Aggr == null)
            {
                return false;
            }
            bool isCachedDrive = ((string)parameter).ToLower().Equals("true");
            DriveSummary driveinfo = GetRequestedDriveSummary(isCachedDrive);
            int driveCount = GetDriveCount(isCachedDrive);
            // The && chain short-circuits, so the null checks in HasRequiredInfo run before the
            // later checks dereference the controller, storage system and bound platform.
            bool bval = HasRequiredInfo(Aggr, driveinfo) &&
                AggregateTypeIsValid(Aggr) &&
                NoEnoughSpareDrives(driveinfo, driveCount) &&
                RequiredDriveIsNotThirdPartyDrive(driveinfo) && 
                EnsureHybridIsEnabledForCachedDrive(isCachedDrive);
            return bval; 
        }

        protected override void ExecuteInsideUndoGroup(object parameter)
        {
            // Expects the string parameter that CanExecute requires; the cast throws on any other
            // type.
            bool isCachedDrive = ((string)parameter).ToLower().Equals("true");
            DriveSummary driveinfo = GetRequestedDriveSummary(isCachedDrive);
            int driveCount = GetDriveCount(isCachedDrive);

            BoundShelfDriveRow matchedExternal = GetMatchedExtenalDriveRow(Aggr.Controller.StorageSystem,
                                                                           driveinfo, isCachedDrive);

            // When no shelf type offers a matching drive, nothing is added and nothing is rebuilt.
            if (matchedExternal != null)
            {
                Dictionary<int, int> compensateCountDic = GetShelfCountRequiredToSatisfyRequirement(Aggr, matchedExternal.ShelfRow,
                                                                    driveinfo, driveCount, isCachedDrive);


                var builder = new StorageSystemBuilder(Aggr.Controller.StorageSystem);

                // A pool with no shortfall gets no shelves; a positive count adds that many
                // shelves of the matched type at the controller's site, filled with the matched
                // drive row.
                foreach (var pool in compensateCountDic.Keys)
                    if (compensateCountDic[pool] > 0)
                    {
                        StorageSystemBuilder.ShelvesReference sr = builder.WithExternalShelves(
                            matchedExternal.ShelfRow, compensateCountDic[pool],
                            false, Aggr.Controller.Site).Containing(matchedExternal.DriveRow, true);

                        // Each new drive gets the pool number, so a later count finds it in the
                        // pool that was short.
                        FixPoolAssignment(pool, sr);
                    }

                // For cache drives only the cache RAID group is destroyed and then rebuilt as a
                // flash pool cache group; for data drives the whole aggregate RAID group is
                // rebuilt. Either rebuild runs even when every pool needed zero shelves.
                if (isCachedDrive)
                {
                    var helper = new AggregateRaidGroupRebuilder(Aggr);

                    helper.DestoryCachedRaidGroupOnly();

                    helper.BuildFlashPoolCachedRaidGroup();
                }
                else
                {
                    var helper = new AggregateRaidGroupRebuilder(Aggr);

                    helper.ReBuildAggregateRaidGroup();
                }
            }
        }

        protected override string GetOperationDescription(object parameter)
        {
            return "add drives to satisfy aggregate requirement";
        }

        /// <summary>
        /// Returns the first bound shelf-drive row that can still expand and whose drive capacity
        /// summary equals the request, or null when no row qualifies. For cache drives a row must
        /// also have SupportsFlashPool equal to "yes" and drive type "SSD". Because of that, the
        /// result can be null even when rows of the right capacity exist.
        /// </summary>
        public BoundShelfDriveRow GetMatchedExtenalDriveRow(StorageSystem system, DriveSummary drivesize, bool isCachedDrive)
        {
            var mAvailable = from bpsd in system.BoundPlatformIfKnown.GetBoundPlatformOsShelfDriveRows()
                             where bpsd.MaxExpansionDriveCount > 0 && bpsd.BoundShelfDriveRow.DriveRow.GetCapacitySummary().Equals(drivesize)
                             select bpsd;
            if (mAvailable.Count() == 0)
            {
                return null;
            }
            return !isCachedDrive ? mAvailable.FirstOrDefault().BoundShelfDriveRow : mAvailable.Where(bpsd => bpsd.SupportsFlashPool == "yes").Select(bpsd => bpsd.BoundShelfDriveRow).Where(sd => sd.DriveRow.DriveType == "SSD").FirstOrDefault();
        }

        /// <summary>
        /// Converts the drive shortfall of each pool into a number of shelves of the given type; a
        /// pool with a zero or negative shortfall maps to 0.
        /// </summary>
        static Dictionary<int, int> GetShelfCountRequiredToSatisfyRequirement(Aggregate aggr, ShelfRow shelfRow, DriveSummary driveInfo, int driveCount, bool isCachedDrive)
        {
            var result = new Dictionary<int, int>();
            int count = 0;
            Dictionary<int, int> dic = GetDriveCountRequiredToSatisfyRequirement(aggr, driveInfo, driveCount);
            foreach (var pool in dic.Keys)
            {
                    count = dic[pool];
                    if (count > 0)
                    {
                        // Rounds up to whole shelves: with 24-drive shelves a shortfall
                        // of 10 gives 1 shelf, 24 gives 1 and 30 gives 2.
                        result.Add(pool, (count + shelfRow.TotalDriveCount - 1) / shelfRow.TotalDriveCount);
                    }
                    else
                    {
                        result.Add(pool, 0);
                    }
            }
            return result;
        }


        /// <summary>
        /// Counts the system's spares whose capacity matches and whose Pool equals each plex index.
        /// Every plex from 0 to plexCount - 1 gets an entry, even when its count is 0.
        /// </summary>
        static Dictionary<int, int> GetAvailableSpareCountInRequiredPool(StorageSystem system, DriveSummary drivesize, int plexCount)
        {
            var result = new Dictionary<int, int>();

            foreach (int plex in Enumerable.Range(0, plexCount))
            {
                var mSparesInPool = from d in system.AllSpareDrives
                            where d.CapacitySummary.Equals(drivesize)
                            where d.Pool == plex
                            select d;
                int count = mSparesInPool.Count();
                result.Add(plex, count);
            }
            return result;
        }

        static bool HasRequiredInfo(Aggregate aggr, DriveSummary driveInfo)
        {
            return aggr != null && aggr.Controller != null && aggr.Controller.StorageSystem != null &&
                    aggr.Controller.StorageSystem.BoundPlatformIfKnown != null && driveInfo != null;
        }

        static bool AggregateTypeIsValid(Aggregate aggr)
        {
            return aggr.Controller.StorageSystem.BoundPlatformIfKnown.IsAggregateTypeSupported(aggr.AggrType);
        }

        /// <summary>
        /// Only pools that hold at least one matching drive appear as keys, so callers must treat a
        /// missing key as zero.
        /// </summary>
        static Dictionary<int, int> GetAllocatedDriveInPool(Aggregate aggr, DriveSummary driveInfo)
        {
            return (from d in aggr.Drives
                   where d.CapacitySummary.Equals(driveInfo)
                   group d by d.Pool into g
                   select g).ToDictionary(g => g.Key, g => g.Count());
        }

        /// <summary>
        /// True when at least one pool is short; a surplus in one pool does not make up for a
        /// shortfall in another.
        /// </summary>
        bool NoEnoughSpareDrives(DriveSummary driveInfo, int driveCount)
        {
            return GetDriveCountRequiredToSatisfyRequirement(Aggr, driveInfo, driveCount).Values
                .Where(v => v > 0).Any();
        }

        /// <summary>
        /// The target for each pool is driveCount divided by the plex count, using integer
        /// division, minus the pool's allocated drives and its spares. For example, 20 drives over
        /// 2 plexes gives 10 per pool, and a pool with 6 allocated drives and 1 spare is short by
        /// 3. A count of 21 also gives 10 per pool, and a negative result means a surplus.
        /// </summary>
        static Dictionary<int, int> GetDriveCountRequiredToSatisfyRequirement(Aggregate aggr, DriveSummary driveInfo, int driveCount)
        {
            var result = new Dictionary<int, int>();
            Dictionary<int, int> allocatedDic = GetAllocatedDriveInPool(aggr, driveInfo);
            int drivePool = driveCount / aggr.RequiredPlexCount();
            var spareDic = GetAvailableSpareCountInRequiredPool(aggr.Controller.StorageSystem, driveInfo,
                                          aggr.RequiredPlexCount());
            
            foreach (var pool in Enumerable.Range(0, aggr.RequiredPlexCount()))
            {
                int alloc = allocatedDic.ContainsKey(pool) ? allocatedDic[pool] : 0;
                result.Add(pool, drivePool - alloc - spareDic[pool]);
            }
            return result;
        }

        static bool RequiredDriveIsNotThirdPartyDrive(DriveSummary driveInfo)
        {
            // Drives of type LUN turn the command off.
            return driveInfo.DriveType != DriveType.LUN; 
        }

        static void FixPoolAssignment(int pool, IEnumerable<Shelf> shelves)
        {
            // Every drive on every shelf passed in is reassigned, so callers pass only the shelves
            // they have just added.
            var mobjs = from s in shelves
                        from d in s.Drives
                        select d;
            mobjs.ToList().ForEach(d => d.Pool = pool); 
        }

        private DriveSummary GetRequestedDriveSummary(bool isCachedDrive)
        {
            return isCachedDrive ? Aggr.IntendedCacheDriveCapacityInfo : Aggr.IntendedDriveCapacityInfo;
        }

        private int GetDriveCount(bool isCachedDrive)
        {
            return isCachedDrive ? Aggr.IntendedCacheDriveCount : Aggr.IntendedDriveCount;
        }

        private bool EnsureHybridIsEnabledForCachedDrive(bool isCachedDrive)
        {
            // Cache drives need a hybrid aggregate; data drives pass this check either way.
            if (isCachedDrive)
            {
                return Aggr.IsHybrid ? true : false;
            }
            return true;
        }
    }
}
