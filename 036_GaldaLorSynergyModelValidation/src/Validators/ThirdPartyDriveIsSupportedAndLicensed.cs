/*
 * Checks whether a third-party drive may be used. It is accepted outright when the storage
 * system's IsVSeries() is true. Otherwise it needs a non-empty vstorageattach license, looked up
 * on the system's cluster when there is one and on a controller when there is not.
 * ValidateForVStorageLicense reports the outcome, and HasVStorageAttachLicense reads the license
 * value.
 */
using System.Linq;
using System.Linq.Expressions;
using GaldaLor.Synergy.Core.Aspects;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class ThirdPartyDriveIsSupportedAndLicensed : ValidatesSpecificProperty<ThirdPartyDrive, Controller>
    {
        public override string PropertyName
        {
            get { return "OwningController"; }
        }

        protected override void ValidateProperty(Controller owningController)
        {
            //  figure out the storage sytem. Could rely on the owning controller but they don't have to be present, 
            //  especially with non-HA Nitro systems
            var storageSystem = owningController == null
                                    ? GetValueAndAddTargets((ThirdPartyDrive d) => d.DriveSet.StorageSystem)
                                    : owningController.StorageSystem;

            GetValueAndAddTargets(storageSystem, s => s.BoundPlatformIfKnown);

            var cluster = GetValueAndAddTargets(storageSystem, s => s.Cluster);

            if (storageSystem.IsVSeries())
            {
                Add.Debug("third party drives supported for VSeries");
                return;
            }

            // A cluster's licenses take precedence: controller licenses are not consulted once a
            // cluster exists.
            if (cluster != null)
            {
                var licenses = GetValueAndAddTargets(cluster, c => c.Licenses);
                ValidateForVStorageLicense(licenses);

                return;
            }

            //  figure out the owning controller
            var controller = (owningController ?? storageSystem.Controllers.First());
            var controllerLicenses = GetValueAndAddTargets(controller, c => c.Licenses);
            ValidateForVStorageLicense(controllerLicenses);
        }

        /// <summary>
        /// Logs a debug message on success and an error otherwise; the returned flag repeats that
        /// result.
        /// </summary>
        private bool ValidateForVStorageLicense(OptionDictionary licenses)
        {
            if (HasVStorageAttachLicense(licenses))
            {
                Add.Debug(string.Format("third party drive {0} licensed", "V_StorageAttach"));
                return true;
            }
            Add.Error(string.Format("third party drive not supported without {0} license", "V_StorageAttach"));
            return false;
        }

        /// <summary>
        /// A missing key and an empty or null value both count as unlicensed. Any other string
        /// counts as licensed, whatever its content.
        /// </summary>
        private static bool HasVStorageAttachLicense(OptionDictionary licenses)
        {
            var storageAttach = licenses.ContainsKey("vstorageattach")
                                ? licenses["vstorageattach"]
                                : null;

            return !string.IsNullOrEmpty(storageAttach);
        }
    }
}
