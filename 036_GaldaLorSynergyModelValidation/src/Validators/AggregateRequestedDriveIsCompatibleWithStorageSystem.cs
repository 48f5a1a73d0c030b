/*
 * Checks an aggregate's intended drive size against the drives supported by its storage system's
 * bound platform, and also checks a shelf restriction for traditional volumes.
 * FetchBeforeValidation stores the bound platform, whether the intended drive type is LUN, and the
 * traditional-volume flag. ValidateProperty then reads those fields, so the fetch must run first
 * for the current aggregate.
 */
namespace GaldaLor.Synergy.Model.Validation.Validators {

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;

    using CommonMath;
    using static Data.DM;

    using Core.ViewModelSupport;

    using CommonMath.Units;
    using Things;

    public class AggregateRequestedDriveIsCompatibleWithStorageSystem : ValidatesSpecificProperty <Aggregate,DriveSummary> {

        private  BoundPlatformOSRow boundPlatform;
        private  bool isThirdPartyDrive;
        private bool isTradVol ;

        public override string PropertyName { get { return "IntendedDriveCapacityInfo"; } }

        protected override void FetchBeforeValidation() {
            boundPlatform   = FetchOrDebug( (Aggregate a) => a.Controller.StorageSystem.BoundPlatformIfKnown);
            isThirdPartyDrive = FetchOrDebug( (Aggregate a) => a.IntendedDriveCapacityInfo.DriveType) == DriveType.LUN;
            isTradVol = FetchOrDebug ((Aggregate a) => a.IsTradVolume);
        }

        protected override void ValidateProperty(DriveSummary value) {
            Aggregate aggregate = CurrentPart;
            // DS4486 can not support traditional volume
            if (isTradVol && aggregate.IntendedDriveCount > 0 && !isThirdPartyDrive) {
                // Only the first assigned drive is inspected; a non-physical drive or a missing
                // shelf or shelf model yields null and skips the error.
                string shelfModelName = (Enumerable.FirstOrDefault(aggregate.Drives) as PhysicalDrive)?.Shelf?.ShelfModelIfKnown?.ShelfName;
                if (shelfModelName != null && shelfModelName.Equals("DS4486")) {
                    Add.Error("DS4486 is not supported for traditional volume.");
                }
            }
            // The shelf check above runs even when the platform is unknown; only the size checks
            // below depend on it.
            if (boundPlatform == null) {
                Add.Debug("can't check vs unknown bound platform");
                return;
            }
            if (value == null) {
                Add.Error("aggregate don't have intended drive size defined. ");
                return;
            }
            // Sizes match on exact marketing capacity in GB, so an intent of 960 only matches
            // drive rows listing 960.
            IEnumerable<DriveRow> compatibleWithDriveAndRAIDType = boundPlatform.GetCompatibleDrives().Where (info => info.MarketingCapacity_GB == ((WrappedDecimal)value.RawMarketingCapacity).Value);
            if (!compatibleWithDriveAndRAIDType.Any()) {
                // When nothing matches, the result is only informational if the system supports
                // third-party storage and the intent is a LUN; any other mismatch is an error.
                if (CurrentPart.Controller.StorageSystem.SupportsThirdPartyStorage() && isThirdPartyDrive) {
                    string message = string.Format("{0}, assuming LUN selected",this);
                    Add.Information(message);
                } else {
                    string message = string.Format("selected drive size doesn't match any compatible drives for {0}", boundPlatform);
                    Add.Error(message);
                }
            }
        }

    }
}
