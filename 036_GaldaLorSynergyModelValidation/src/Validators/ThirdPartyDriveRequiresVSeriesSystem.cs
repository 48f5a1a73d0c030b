/*
 * Two rules on a storage system's bound platform pair third-party drives with V-series platforms
 * only. The first reads the system's third-party drives before validation, notes when there are
 * none or the platform is unknown, and otherwise errors unless the model starts with "V". The
 * second errors once per third-party drive set on the validated system whose platform name lacks
 * that prefix.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.ViewModelSupport;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.Aspects;


namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class StorageSystemIsCompatibleWithThirdPartyDrives : ValidatesSpecificProperty<StorageSystem, BoundPlatformOSRow>
    {
        /// <summary>
        /// Filled only by FetchBeforeValidation, which has to run before ValidateProperty reads it.
        /// </summary>
        IEnumerable<ThirdPartyDrive> thirdPartyDrives;

        public override string PropertyName
        {
            get
            {
                return "BoundPlatformIfKnown";
            }
        }

        protected override void FetchBeforeValidation()
        {
            thirdPartyDrives = GetValueAndAddTargets(s => s.AllDrives).OfType<ThirdPartyDrive>();
        }

        protected override void ValidateProperty(BoundPlatformOSRow value)
        {
            // Checked before the platform, so a system without third-party drives gets only this
            // note even when its platform is unknown.
            if (!thirdPartyDrives.Any())
            {
                Add.Debug("storage system has no third party drives");
                return;
            }

            if (value == null)
            {
                Add.Debug("can't ensure third party drive compatibility with unknown platform");
                return;
            }

            // A model of "V100" returns without an error, while "A100" reaches the error.
            if (value.PlatformModel.StartsWith("V"))
                return;
     
            Add.Error("storage system is not V series and has third party drives attached");
        }
    }

    public class ThirdPartyDriveSetShouldOnlySupportVSeriesSystem : ValidatesSpecificProperty<StorageSystem, BoundPlatformOSRow>
    {
        public override string PropertyName
        {
            get
            {
                return "BoundPlatformIfKnown";
            }
        }

        protected override void ValidateProperty(BoundPlatformOSRow info) 
        {
            ((BelongsToModel)CurrentPart).Model.OfType<ThirdPartyDriveSet>().ToList().
                ForEach(ds => 
                { 
                    // Only drive sets on the validated system are checked; sets with no system
                    // or an unknown platform are skipped.
                    if(((ContainsDrives)ds).StorageSystem != null
                    && Equals(((ContainsDrives)ds).StorageSystem, CurrentPart)
                    && ((ContainsDrives)ds).StorageSystem.BoundPlatformIfKnown != null
                    && !((ContainsDrives)ds).StorageSystem.BoundPlatformIfKnown.PlatformModelRow.Name.StartsWith("V")) 
                        Add.Error("Third party drive set has non VSeries system");
                });
    }
    }
}
