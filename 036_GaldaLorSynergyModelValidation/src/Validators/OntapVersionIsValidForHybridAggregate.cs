/*
 * Reports an error for each flash pool aggregate whose storage system's bound platform has an
 * operating system release version that does not contain "8.1.1".
 */
using System;
using System.Linq;
using GaldaLor.Synergy.Model.Things;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class OntapVersionIsValidForHybridAggregate: FlashPoolValidator {
        BoundPlatformOSRow boundPlatformOSRow;

        protected override void  FetchBeforeValidation() {
            boundPlatformOSRow = FetchOrDebug(a => a.Controller.StorageSystem.BoundPlatformIfKnown);
        }

        protected override void ValidateFlashPool(Aggregate aggr) {
            // This reads the row that FetchBeforeValidation stored, so that fetch must run first.
            // The check is a substring match, so a version such as "8.1.1P2" passes.
            string osVersion = boundPlatformOSRow.OperatingSystemReleaseRow.Version;
            if(!osVersion.Contains("8.1.1"))
                Add.Error("ONTAP version for hybrid aggregates should be 8.1.1", null, null);
        }
    }
}
