/*
 * Declares the contract between aggregate-building strategies and the context they run against. A
 * strategy reports whether it applies to a context and fills that context's storage system with
 * aggregates. The context exposes the storage system, a current controller and drive group, and
 * helpers for spares, root aggregates and drive groups.
 */
namespace GaldaLor.Synergy.Model.Building {
    using System.Collections.Generic;

    public interface IBuildAggregatesByASpecificStrategy {
        string ShortIdentifier { get; }
        string Name { get; }
        bool IsAvailableFor(IProvideAggregateBuildingContext context);
        int PriorityWhenAvailable { get; }
        /// <summary>
        /// The default of true applies only to calls made through this interface type, because
        /// calls through an implementing class use that class's own default.
        /// </summary>
        void FillWithAggregates(IProvideAggregateBuildingContext context, bool needsDedicatedRootAggregates = true);
    }

    public interface IProvideAggregateBuildingContext {
        GaldaLor.Synergy.Model.Things.StorageSystem StorageSystem { get; }
        GaldaLor.Synergy.Model.Things.Controller CurrentController { get; }
        MatchedDriveGroup CurrentDriveGroup { get; }
        int PlexModifier { get; }

        IEnumerable<IBuildAggregatesByASpecificStrategy> AvailableLayoutStrategies();
        void EnsureControllersHaveRootAggregates();
        void EnsureControllerHasRootAggregate(GaldaLor.Synergy.Model.Things.Controller controller);
        void AddRootAggregateForController(GaldaLor.Synergy.Model.Things.Controller controller);
        void AssignOrUnassignPolicySparesToMeetPolicy();
        void AssignOrUnassignPolicySparesToMeetPolicy(GaldaLor.Synergy.Model.Things.Controller controller);
        IEnumerable<MatchedDriveGroup> GetDriveGroupsForSystem();
        void SetCurrentControllerToThatWithLeastAllocatedDrives();
        void SetCurrentControllerTo(GaldaLor.Synergy.Model.Things.Controller controller);
        void SetCurrentDriveGroupTo(MatchedDriveGroup driveGroup);
        void SetCurrentDriveGroupToLargestGroupOnCurrentController();
        void SetAggregateSnapReserveByPolicy(GaldaLor.Synergy.Model.Things.Aggregate aggr);
        bool PlanConsumesAllDrivesInClusteredSystem(NewAggregateAssignmentPlan plan);
        int HowManyDrivesAreToBeUsedInRootAggregates();
        /// <summary>
        /// The count is passed by ref, so the call can change the caller's variable as well as
        /// return a separate spare count.
        /// </summary>
        int GetNewPolicySpareCountAndAdjustRequestedDriveCountDownIfNecessary(MatchedDriveGroup group, ref int newDriveCount);
    }
}
