/*
 * Splits aggregate checks into syncmirrored and normal cases: the abstract base reads
 * IsSyncMirrored and dispatches, and by default a normal aggregate only gets a debug message. The
 * two subclasses require an even drive count on syncmirrored aggregates. One checks the drives
 * actually assigned, and the other checks the intended count, which is stored in
 * FetchBeforeValidation before Validate runs.
 */
namespace GaldaLor.Synergy.Model.Validation.Validators {
  using System.Linq.Expressions;

  using Things;

  using Core.ModelSupport;
    using Core.Aspects;


    public  abstract class AggregateSyncMirrorValidator :ValidatesSpecificType <Aggregate> { 

    protected abstract void ValidateSyncMirroredAggregate (Aggregate aggr);

    protected override void Validate (Aggregate aggr) {
        GetValueAndAddTargets ((Aggregate a) => a.Drives);
        if (GetValueAndAddTargets ((Aggregate a) => a.IsSyncMirrored)) {
            ValidateSyncMirroredAggregate (aggr);
        } else {
            ValidateNormalAggregate (aggr);
        }

    }

    protected virtual void ValidateNormalAggregate (Aggregate aggr) {
        Add.Debug (ToString());
    }
  }

    public class AggregateHasEvenAllocatedDriveCountForSyncMirror: AggregateSyncMirrorValidator {

    protected override void ValidateSyncMirroredAggregate (Aggregate aggr) {
        int count = GetValueAndAddTargets ((Aggregate a) => a.Drives).Count;
        // An empty aggregate only logs a debug message; without this return, zero would count as
        // even and be reported as information.
        if (count==0) {
            Add.Debug ("syncmirrored aggregate has no drives");
            return;
        }
            if ( (count % 2)==0 ) {
            Add.Information ("syncmirrored aggregate has even allocated drive count");
        } else {
            Add.Error ("syncmirrored aggregate has odd allocated drive count");
        }
    }
  }
    
    public class AggregateHasEvenIntendedDriveCountForSyncMirror : AggregateSyncMirrorValidator {
        private int intendedDriveCount;

        protected override void FetchBeforeValidation() {
            intendedDriveCount = FetchOrDebug((Aggregate a) =>  a.IntendedDriveCount);
        }

        protected override void ValidateSyncMirroredAggregate (Aggregate aggr) {
            // Zero counts as even here, unlike in the allocated-drive check.
            if ((intendedDriveCount % 2)==0 ) {
                Add.Information ("syncmirrored aggregate has even intended drive count");
            } else {
                Add.Error ("syncmirrored aggregate has odd intended drive count");
            }
        }
    }
}
