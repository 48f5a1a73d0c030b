/*
 * For Flash Pool aggregates on a known bound platform, checks that the intended cache drive
 * capacity equals the marketing capacity of some drive compatible with that platform.
 */
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.Units;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators {
	public class AggregateRequestedCacheDriveIsCompatibleWithStorageSystem : ValidatesSpecificProperty<Aggregate, DriveSummary> {
		BoundPlatformOSRow boundPlatform;

		public override string PropertyName { get { return "IntendedCacheDriveCapacityInfo"; } }

		protected override void FetchBeforeValidation() {
			boundPlatform = FetchOrDebug(a => a.Controller.StorageSystem.BoundPlatformIfKnown);
		}

		protected override void ValidateProperty(DriveSummary value) {
			GetValueAndAddTargets(a => a.IsHybrid);
			// Checks run in order. A non-hybrid aggregate and an unknown platform each give a
			// debug note and stop, and a missing drive summary is an error.
			if(!CurrentPart.IsHybrid) {
				Add.Debug("not flash pool. ignore the validation. ");
				return;
			}
			if(boundPlatform == null) {
				Add.Debug("can't check vs unknown bound platform");
				return;
			}
			if(value == null) {
				Add.Error("aggregate don't have intended cached drive size defined. ");
				return;
			}

			// For example, a raw marketing capacity of 400 matches a compatible drive whose
			// MarketingCapacity_GB is 400.
			var drives = boundPlatform.GetCompatibleDrives().Where(info => info.MarketingCapacity_GB == ((WrappedDecimal)value.RawMarketingCapacity).Value);
			if(!drives.Any()) {
				var text = string.Format("selected cached drive size doesn't match any compatible drives for {0}", boundPlatform);
				Add.Error(text);
			}
		}
	}
}
