/*
 * Compares an aggregate's intended drive count with the drives actually assigned to it. It reports
 * an error when no count is intended or too few drives are assigned, and a warning when too many
 * are. The drives and the bound platform pass through GetValueAndAddTargets first, and those
 * returned values are not used.
 */
namespace GaldaLor.Synergy.Model.Validation.Validators {
    using System;
    using System.Linq;

    using Core.ModelSupport;
    

    using CommonMath;

    using static Data.DM;

    using Things;


    public class AggregateHasRequestedDriveCount : ValidatesSpecificProperty <Aggregate,int> {
        public override string PropertyName { get { return "IntendedDriveCount"; } }

        protected override void ValidateProperty (int intendedDriveCount) {
            GetValueAndAddTargets ((Aggregate a) => a.Drives);
            // Hybrid aggregates exclude SSD drives from the count, so cache drives do not satisfy
            // or exceed the requested count.
            int actualDriveCount = GetNonCachedDriveCount (CurrentPart);
            GetValueAndAddTargets ((Aggregate a) =>a.Controller.StorageSystem.BoundPlatformIfKnown);
            // A zero intent is reported as missing and never compared, so an aggregate with no
            // drives and no intent still gets an error.
            if (intendedDriveCount == 0) {
                Add.Error ("aggregate has no intended capacity drive count defined");
            } else if (intendedDriveCount > actualDriveCount) {
                string message = string.Format ("aggregate has insufficient drives assigned (want {0}; got {1})",intendedDriveCount,actualDriveCount);
                Add.Error (message);
            } else if (intendedDriveCount < actualDriveCount) {
                string message = string.Format ("aggregate has excess drives assigned (want {0}; got {1})",intendedDriveCount,actualDriveCount);
                Add.Warning (message);
            }
        }

        /// <summary>
        /// Example: a hybrid aggregate with 10 drives, 2 of them SSD, counts as 8; a non-hybrid
        /// aggregate counts all 10.
        /// </summary>
        private int GetNonCachedDriveCount (Aggregate aggr) {
            if (aggr.IsHybrid) {
                return aggr.Drives.Where (d => d.DriveClass != DriveType.SSD).Count();
            }
            return aggr.Drives.Count;
        }
    }
}
