/*
 * Describes the shared state that layout strategies work against: the storage system, a current
 * controller and a current drive group that setter methods move. It also offers operations that
 * ensure root aggregates, balance policy spares, supply drive groups and flash-pool specs, and
 * check whether a plan covers every drive.
 */
using System.Collections.Generic;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Building
{
  public interface IProvideAggregateBuildingContext
  {
    StorageSystem StorageSystem { get; }
    Controller CurrentController { get; }

    /// <summary>
    /// Changed by the SetCurrentDriveGroup methods below. The largest-group variant depends on the
    /// current controller, so set the controller before calling it.
    /// </summary>
    MatchedDriveGroup CurrentDriveGroup { get; }

    int PlexModifier { get; }

    IEnumerable<IBuildAggregatesByASpecificStrategy> AvailableLayoutStrategies();

    /// <summary>
    /// Sets the flag that decides whether flash pools are created automatically while aggregates
    /// are built.
    /// </summary>
    void SetAutomatedFlashPoolCreationBehavior(bool createFlashPoolsAutomatically);
    /// <summary>
    /// Creates a root aggregate for each controller that has no root aggregate.
    /// </summary>
    void EnsureControllersHaveRootAggregates();
    /// <summary>
    /// The one-off for a single controller, referred to separately from EnsureControllersHaveRootAggregates.
    /// </summary>
    void EnsureControllerHasRootAggregate(Controller controller);

    /// <summary>
    /// Root aggregates should not be added to other than EnsureControllerHasRootAggregate so that we can keep track of when to optimize the new aggregate.
    /// </summary>
    void AddRootAggregateForController(Controller controller);

    /// <summary>
    /// Assigns or unassigns policy spares to meet the policy.
    /// </summary>
    void AssignOrUnassignPolicySparesToMeetPolicy();
    /// <summary>
    /// Per-controller overload of the policy-spare balancing, for when only one controller's spares
    /// should change.
    /// </summary>
    void AssignOrUnassignPolicySparesToMeetPolicy(Controller controller);

    IEnumerable<MatchedDriveGroup> GetDriveGroupsForSystem();
    IEnumerable<MatchedDriveGroup> GetDriveGroupsForSystemFlashPool();
    AggregateFlashPoolSpec GetFlashPoolSpecForSystem(RaidPolicy flashPoolRaidPolicy);

    void SetCurrentControllerToThatWithLeastAllocatedDrives();
    void SetCurrentControllerTo(Controller controller);
    void SetCurrentDriveGroupTo(MatchedDriveGroup driveGroup);
    void SetCurrentDriveGroupToLargestGroupOnCurrentController();
    void SetAggregateSnapReserveByPolicy(Aggregate aggr);

    /// <summary>
    /// Returns true of the assignment plan included all the unassigned sparable disks in the system ... if not, we still have more building left to do.
    /// </summary>
    bool PlanConsumesAllDrivesInClusteredSystem(NewAggregateAssignmentPlan plan);
    /// <summary>
    /// Counts all the drives being used by root aggregates ... used for comparison to planned drives used.
    /// </summary>
    int HowManyDrivesAreToBeUsedInRootAggregates();

    /// <summary>
    /// Returns the policy spare count for the group and may lower newDriveCount in place through
    /// ref, so the caller's variable can hold a smaller value after the call.
    /// </summary>
    int GetNewPolicySpareCountAndAdjustRequestedDriveCountDownIfNecessary( MatchedDriveGroup group, ref int newDriveCount);
  }
}
