using System;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators {
	public class AggregateFlashPoolTypeIsValid : ValidatesSpecificProperty<Aggregate, Boolean> {
		public override string PropertyName { get { return "IsHybrid"; } }
		protected override void ValidateProperty(Boolean isHybrid) {
			// Fetched before the hybrid check so the platform is recorded as a target on every
			// path. The messages allow for it being unknown.
			var boundPlatform = GetValueAndAddTargets(a => a.Controller.StorageSystem.BoundPlatformIfKnown);
			if(isHybrid) {
				if(!(CurrentPart.Controller.StorageSystem.SupportsFlashPool())) {
					var text = string.Format("Flash Pool is not supported on {0} with ONTAP {1}", boundPlatform?.PlatformModel, boundPlatform?.OperatingSystemReleaseRow?.FullVersionName);
					Add.Error(text);
				}
				else {
					Add.Debug(string.Format("Flash Pool is supported on {0} with ONTAP {1}", boundPlatform?.PlatformModel, boundPlatform?.OperatingSystemReleaseRow?.FullVersionName));
				}
			}
			else {
				Add.Debug(string.Format("{0} aggregate.IsHybrid=False", this));
			}
		}
	}
}
