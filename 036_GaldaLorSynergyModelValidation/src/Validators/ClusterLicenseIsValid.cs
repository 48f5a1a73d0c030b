/*
 * Checks a cluster's licenses: a non-empty vstorageattach entry is an error when the cluster's
 * first storage system reports, through SupportsVStorageAttachLicense, that it cannot take that
 * license. The check runs only when GetPlatforms yields anything.
 */
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.Aspects;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class ClusterLicenseIsValid : ValidatesSpecificProperty<Cluster, OptionDictionary>
    {
        public override string PropertyName
        {
            get { return "Licenses"; }
        }

        protected override void ValidateProperty(OptionDictionary licenses)
        {
            IEnumerable<BoundPlatformOSRow> platforms = GetPlatforms();

            // A missing key yields null, and both null and empty strings count as no license.
            var storageAttachLicense = licenses.ContainsKey("vstorageattach") ? licenses["vstorageattach"] : null;
            
            // Select keeps one element per storage system, whether or not its platform is known,
            // so Any is true whenever the cluster has a system. Because Select is deferred, Any
            // reads only the first system's platform.
            if (platforms.Any())
            {
                StorageSystem system = CurrentPart.StorageSystems.First();
                if (!system.SupportsVStorageAttachLicense() && !string.IsNullOrEmpty(storageAttachLicense))
                {
                    Add.Error( string.Format("{0} license is invalid for storage system selected platform", "V_StorageAttach"));
                    return;
                }
            }
        }

        private IEnumerable<BoundPlatformOSRow> GetPlatforms()
        {
            return GetValueAndAddTargets(c => c.StorageSystems).Select(GetPlatformAndAddTargets);
        }

        private BoundPlatformOSRow GetPlatformAndAddTargets(StorageSystem system)
        {
            return GetValueAndAddTargets(system, s => s.BoundPlatformIfKnown);
        }
    }

}
