using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.Model.Things;
using System;

namespace GaldaLor.Synergy.Model.Building {

    public class DefaultAggregateStrategy : IBuildAggregatesByASpecificStrategy {

        public string ShortIdentifier { get { return "default"; } }
        public string Name { get { return "Default Aggregate Strategy"; } }

        public bool IsAvailableFor( IProvideAggregateBuildingContext context ) {
            return true; // always works.
        }

        public int PriorityWhenAvailable { get { return 100; } }

        public void FillWithAggregates( IProvideAggregateBuildingContext context, bool needsDedicatedRootAggregates = true ) {
            if ( needsDedicatedRootAggregates ) {
                context.EnsureControllersHaveRootAggregates();
            }
            // Spares are set aside before any data aggregates are planned, so the loop below only
            // sees the remaining drives.
            context.AssignOrUnassignPolicySparesToMeetPolicy();

            var existingAggregates = context.StorageSystem.Controllers.SelectMany( c => c.Aggregates ).ToList();

            var newAggregates = new List<Aggregate>();

            while ( true ) {
                // Returns null once no controller has a usable drive group, which is the only way
                // this loop ends besides the corner case below.
                NewAggregateAssignmentPlan plan = BuildNewBiggestAggregatePlanOnControllerWithLeastDrives( context );

                if ( plan == null ) {

                    // There's a corner case for FAS.  If there's nothing left but the reserves, only 2 controllers, and no existing aggregates, then we end up with nothing.
                    // Rule of thumb is you have to create one aggregate per controller no matter how small it is, so we have to clean up and start over.

                    if ( newAggregates.Count == 1 && existingAggregates.Count == 0 && context.StorageSystem.Controllers.Count == 2 ) {
                        var create = newAggregates.First();
                        // Only retries when the lone aggregate holds more than twice the per-group
                        // RAID minimum, so that both halves can still form a valid group.
                        if ( create.Drives.Count > create.RAIDType.GetMinimumRaidSizePerGroup() * 2 ) {
                            //try to clear out unused reserves and try again.

                            newAggregates.DeleteAll(); // turn it into nothing
                            newAggregates.Clear();
                            // The retry reuses the current controller and group left by the failed
                            // search, and its plan, if any, falls through to be created like any
                            // other.
                            plan = MakeNewPlanWithHalfTheOriginalDrives( context, newAggregates );

                            if ( plan == null ) {
                                break; // give up - won't even try to build a smaller aggregate.
                            }
                        } else {
                            break; // give up - no more drives left to make aggregates.
                        }
                    } else {
                        break; // give up - no more drives left to make aggregates.
                    }

                }

                string newName = context.CurrentController.GetNextUncontestedAggregateName( "auto_aggr" );
                var aggregate = plan.CreatePlannedAggregateAndPolicySpares( newName );
                context.SetAggregateSnapReserveByPolicy( aggregate );
                newAggregates.Add( aggregate );
            }
        }

        private NewAggregateAssignmentPlan BuildNewBiggestAggregatePlanOnControllerWithLeastDrives( IProvideAggregateBuildingContext context ) {

            // Controller must be chosen before the group, since the group is taken from the
            // current controller.
            context.SetCurrentControllerToThatWithLeastAllocatedDrives();
            context.SetCurrentDriveGroupToLargestGroupOnCurrentController();

            if ( context.CurrentDriveGroup == null ) {
                return null; // signals using all drives
            }

            return BuildNewBiggestAggregatePlan( context, context.CurrentDriveGroup );
        }

        private NewAggregateAssignmentPlan MakeNewPlanWithHalfTheOriginalDrives( IProvideAggregateBuildingContext context, List<Aggregate> newAggregates ) {
            
            context.SetCurrentDriveGroupToLargestGroupOnCurrentController();
            var pools = context.CurrentDriveGroup.ToLookup( d => d.Pool );
            // Integer division, so a smallest pool of 7 drives gives 3; every pool then
            // contributes the same count, keeping mirrored pools equal in size.
            var halfSizeOfSmallestPool = pools.Select( g => g.Count() ).Min() / 2;
            var subsetDrives = pools.SelectMany( p => p.Take( halfSizeOfSmallestPool ) );
            var subsetGroup = new MatchedDriveGroup( context.CurrentController, context.CurrentDriveGroup.DriveSpec, subsetDrives );
            return BuildNewBiggestAggregatePlan( context, subsetGroup );
        }

        private NewAggregateAssignmentPlan BuildNewBiggestAggregatePlan( IProvideAggregateBuildingContext context, MatchedDriveGroup group ) {
            var raidPolicy = context.StorageSystem.GetEffectivePolicy<RaidPolicy>();
            var sparePolicy = context.StorageSystem.GetEffectivePolicy<SpareDrivePolicy>();

            DriveSummary driveSummary = group.GetOverallDriveSummary();
            AggregateLimitFinder options = new AggregateLimitFinder( context.StorageSystem.BoundPlatformIfKnown, driveSummary );

            // The policy's RAID type is applied only if the limits allow it; otherwise the
            // finder's own choice stands.
            if ( options.ValidRaidTypes.Contains( raidPolicy.DefaultRaidType ) ) {
                options.SelectedRaidType = raidPolicy.DefaultRaidType;
            }

            // Mirrored systems take matching drives from two pools, so the plan doubles the drive
            // use.
            int driveMultiplier = context.StorageSystem.IsMirrored() ? 2 : 1;

            var driveGroups = from d in @group
                              group d by d.Pool into g
                              select new { Pool = g.Key, Drives = g.ToList() };

            // Make sure there are enough drive groups.
            if ( driveGroups.Count() < driveMultiplier ) {
                return null;
            }

            // Make sure smallest group has enough drives.
            var smallestDriveGroup = driveGroups.OrderBy( g => g.Drives.Count ).First();
            if ( options.SmallestPossibleDriveCount > smallestDriveGroup.Drives.Count ) {
                return null;
            }
             
            // Capped by the smallest pool so each pool can supply the same number of drives; with
            // pools of 20 and 14 and a platform limit of 28, 14 is requested.
            int desiredDriveCount = Math.Min( options.LargestPossibleDriveCount, smallestDriveGroup.Drives.Count );

            // The count is passed by reference and may be lowered here to leave room for policy
            // spares, which is why the minimum size is checked again below.
            int policySpareDriveCount = context.GetNewPolicySpareCountAndAdjustRequestedDriveCountDownIfNecessary( group, ref desiredDriveCount );

            // Now this could be limited after adjusting for spares.
            if ( desiredDriveCount < options.SmallestPossibleDriveCount ) {
                return null;
            }

            options.SelectedDriveCount = desiredDriveCount;

            // Now check for config specific of RAIDPolicy.
            int customLimitOBasedOnDriveType = raidPolicy.GetCustomLimitOnRaidSizeByDriveType( driveSummary.DriveType );
            // The policy limit per drive type can only lower the RAID size chosen by the finder,
            // never raise it.
            if ( options.SelectedRaidSize > customLimitOBasedOnDriveType ) {
                options.SelectedRaidSize = customLimitOBasedOnDriveType;
            }

            return new NewAggregateAssignmentPlan( group, group.Controller, options.SelectedRaidType, options.SelectedRaidSize, driveMultiplier, options.SelectedDriveCount, policySpareDriveCount, options.SelectedAggregateType, true );
        }
    }

}
