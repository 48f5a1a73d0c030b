/*
 * Builds one aggregate per controller on a two-controller system by splitting the unassigned
 * non-SSD drives evenly between the controllers. The strategy is available only when one non-SSD
 * drive class exists, there are two controllers, and the spare drives cover the root aggregate
 * drives plus a per-controller minimum. Filling optionally ensures root aggregates, then adjusts
 * policy spares, then walks the controllers in order. For each controller it points the shared
 * context at that controller and its largest drive group, draws that controller's share of drives
 * and builds a plan from an AggregateLimitFinder, capped by the RAID policy. The context's current
 * controller and drive group are mutable state that several methods here overwrite.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Building
{    
    public class EvenAggregateStrategy : IBuildAggregatesByASpecificStrategy
    {        
        public string ShortIdentifier 
        {
            get { return "even"; }
        }

        public string Name 
        {
            get { return "Even-Split Aggregate Strategy"; }
        }

        public bool IsAvailableFor(IProvideAggregateBuildingContext context)
        { 
            return EnsureThatWeCanApplyThisStrategyGivenStorageSystemConfiguration( context );
        }

        public int PriorityWhenAvailable 
        {
            get { return 1; }
        }

        /// <summary>
        /// Root aggregates and spare adjustment run before the even split, so the per-controller
        /// share is computed from whatever unassigned drives remain after them.
        /// </summary>
        public void FillWithAggregates(IProvideAggregateBuildingContext context, bool needsDedicatedRootAggregates = true)
        {            
            if( needsDedicatedRootAggregates )
                context.EnsureControllersHaveRootAggregates();

            context.AssignOrUnassignPolicySparesToMeetPolicy();
            
            BuildAggregatesForEachControllerWithEvenDriveCountSplit( context );
        }

        private bool EnsureThatWeCanApplyThisStrategyGivenStorageSystemConfiguration(IProvideAggregateBuildingContext context)
        {   
            // The && chain short-circuits, so the drive-count check, which moves the context's
            // current controller, runs only after the first two checks pass.
            return EnsureThatThereIsOnlyASingleDriveTypeExcludingSSDs( context )
                && EnsureThatThisIsAHAPair( context )
                && EnsureThatWeHaveEnoughDrives( context );
        }

        private bool EnsureThatThereIsOnlyASingleDriveTypeExcludingSSDs(IProvideAggregateBuildingContext context) 
        {
            // SSDs are left out of the count, so SSDs mixed with one other class still gives 1 and
            // passes. Two non-SSD classes give 2, and no non-SSD drives give 0; both fail.
            var numberOfDriveTypesNotSsd = context.StorageSystem.AllDrives.Select( a => a.DriveClass ).Where( b => b != DriveType.SSD ).Distinct().Count();

            return ( numberOfDriveTypesNotSsd == 1 );
        }

        private bool EnsureThatThisIsAHAPair(IProvideAggregateBuildingContext context)
        {
            return context.StorageSystem.HasTwoControllers;
        }

        private bool EnsureThatWeHaveEnoughDrives(IProvideAggregateBuildingContext context)
        {
            // Example: a smallest group of 3 drives, 2 controllers and a plex modifier of 2 need 3
            // × 2 × 2 = 12 drives; with 6 root drives, at least 18 spare drives are required.
            return (context.StorageSystem.AllSpareDrives.Count >= MinimumDriveCountRequiredForMoreAggregates( context ) + context.HowManyDrivesAreToBeUsedInRootAggregates());
        }

        private int GetNumberOfAggregateDrivesForEvenSplitAcrossHAPair(IProvideAggregateBuildingContext context)
        {
            // Integer division drops any remainder: 25 non-SSD unassigned drives over 2
            // controllers gives 12 per controller, leaving one drive unused.
            return context.StorageSystem.UnassignedDrives.Where( a => a.DriveClass != DriveType.SSD ).Count() / context.StorageSystem.Controllers.Count;
        }

        private IEnumerable<Drive> GetDrivesFromUnassignedPool( IProvideAggregateBuildingContext context, int numberOfDrivesToTake )
        {
            // On mirrored systems the share is split equally across pools: 12 drives over 2 pools
            // takes up to 6 non-SSD drives from each. An uneven division takes fewer than
            // requested, e.g. 13 gives 6 per pool.
            if( context.StorageSystem.IsMirrored() )
            {
                var poolList = context.StorageSystem.UnassignedDrives.Select( a => a.Pool ).Distinct();

                var ret = new List<Drive>();

                foreach( var pool in poolList )
                {
                    ret.AddRange( context.StorageSystem.UnassignedDrives.Where( a => a.DriveClass != DriveType.SSD && a.Pool.Equals( pool ) ).Take( numberOfDrivesToTake / poolList.Count() ) );
                }

                return ret;
            }

            return context.StorageSystem.UnassignedDrives.Take( numberOfDrivesToTake );
        }

        private void BuildAggregatesForEachControllerWithEvenDriveCountSplit(IProvideAggregateBuildingContext context) 
        {
            var aggregatesCreated = new List<Aggregate>();
            var driveCountToAssign = GetNumberOfAggregateDrivesForEvenSplitAcrossHAPair( context );
            
            foreach( var controller in context.StorageSystem.Controllers )
            {                
                // Both calls must come first, because the drive group built below reads
                // CurrentController and CurrentDriveGroup from the context.
                context.SetCurrentControllerTo( controller );
                context.SetCurrentDriveGroupToLargestGroupOnCurrentController();

                var drives = GetDrivesFromUnassignedPool( context, driveCountToAssign );

                // The drive spec comes from the controller's largest drive group, not from the
                // drives just drawn.
                var driveGroup = new MatchedDriveGroup( context.CurrentController, context.CurrentDriveGroup.DriveSpec, drives );
                
                var aggregatePlan = BuildEvenAggregatePlan( context, driveGroup );                
                
                if( aggregatePlan != null )
                {
                    // The aggregate gets the next unused name with the "auto_aggr" prefix, and
                    // snapshot reserve is applied only after it exists.
                    var aggregateCreated = aggregatePlan.CreatePlannedAggregateAndPolicySpares( context.CurrentController.GetNextUncontestedAggregateName( "auto_aggr" ) );                    
                    context.SetAggregateSnapReserveByPolicy( aggregateCreated );
                    aggregatesCreated.Add( aggregateCreated );
                }
                else
                    throw new Exception( string.Format( "Unable to create aggregate for controller: {0}", context.CurrentController.Name ) );
            }
        }
        
        private int MinimumDriveCountRequiredForMoreAggregates( IProvideAggregateBuildingContext context )
        {
            // This leaves the context pointed at the first controller and its largest drive group,
            // which later code may see.
            context.SetCurrentControllerTo( context.StorageSystem.Controllers.First() );
            context.SetCurrentDriveGroupToLargestGroupOnCurrentController();

            var overallDriveSummary = context.CurrentDriveGroup.GetOverallDriveSummary();
            var aggregateLimitFinder = new AggregateLimitFinder( context.StorageSystem.BoundPlatformIfKnown, overallDriveSummary );

            // The minimum is the smallest per-plex group size × controller count × plex modifier.
            return aggregateLimitFinder.SmallestPossibleDriveCount * context.StorageSystem.Controllers.Count * context.PlexModifier;
        }

        private NewAggregateAssignmentPlan BuildEvenAggregatePlan( IProvideAggregateBuildingContext context, MatchedDriveGroup driveGroup )
        {   
            var policy = context.StorageSystem.GetEffectivePolicy<RaidPolicy>();

            var overallDriveSummary = driveGroup.GetOverallDriveSummary();
            var aggregateLimitFinder = new AggregateLimitFinder( context.StorageSystem.BoundPlatformIfKnown, overallDriveSummary );                 

            // The policy's default RAID type is used only if the limit finder allows it; otherwise
            // the finder keeps its own selection.
            if( aggregateLimitFinder.ValidRaidTypes.Contains( policy.DefaultRaidType ) )
                aggregateLimitFinder.SelectedRaidType = policy.DefaultRaidType;
            
            var plexModifier = context.PlexModifier;

            // Capped at the largest allowed size: a 30-drive group with a largest possible count
            // of 28 gives 28.
            var useableDriveCount = Math.Min( aggregateLimitFinder.LargestPossibleDriveCount, driveGroup.Count );

            // This call can lower useableDriveCount through ref so that room is left for the new
            // policy spares.
            var newSpareCount = context.GetNewPolicySpareCountAndAdjustRequestedDriveCountDownIfNecessary( driveGroup, ref useableDriveCount );

            var currentAggregateSizeDefault = policy.GetCustomLimitOnRaidSizeByDriveType( overallDriveSummary.DriveType );
                                                    
            // The count is per plex: 24 usable drives with a modifier of 2 select 12.
            aggregateLimitFinder.SelectedDriveCount = useableDriveCount / plexModifier;
                        
            // The minimum is checked against the per-plex count set above.
            if( (useableDriveCount / plexModifier) < aggregateLimitFinder.SmallestPossibleDriveCount )
                throw new Exception( string.Format( "Minimum drive count for controller is {0}, but we had {1} drives.", aggregateLimitFinder.SmallestPossibleDriveCount, useableDriveCount ) );

            // Clamps the RAID group size to the policy's custom limit for this drive type.
            if( aggregateLimitFinder.SelectedRaidSize > currentAggregateSizeDefault )
                aggregateLimitFinder.SelectedRaidSize = currentAggregateSizeDefault;

            return new NewAggregateAssignmentPlan( driveGroup, driveGroup.Controller, 
                                                    aggregateLimitFinder.SelectedRaidType, aggregateLimitFinder.SelectedRaidSize, plexModifier, aggregateLimitFinder.SelectedDriveCount, 
                                                    newSpareCount,
                                                    aggregateLimitFinder.SelectedAggregateType,
                                                    true );
        }
    }
}
