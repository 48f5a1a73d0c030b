/*
 * Supplies a fixed set of thirteen license choices, each a lowercase identifier paired with a
 * display label, through the IGenerateLicenseOptions contract.
 */
namespace GaldaLor.Synergy.QuickPlatformSelector.Model
{
    using System.Collections.Generic;

    public class DefaultLicenseOptionFactory : IGenerateLicenseOptions
    {
        public IEnumerable<LicenseOption> LicenseOptions
        {
            get
            {
                // The getter is an iterator, so every enumeration creates new LicenseOption
                // objects in this same order, and options from two enumerations are different
                // instances.
                yield return new LicenseOption("nfs", "NFS");
                yield return new LicenseOption("cifs", "CIFS");
                yield return new LicenseOption("fcp", "FCP");
                yield return new LicenseOption("iscsi", "iSCSI");
                yield return new LicenseOption("fcoe", "FCOE");
                yield return new LicenseOption("snapmirror", "SnapMirror");
                yield return new LicenseOption("snapmirror_sync", "Sync SnapMirror");
                yield return new LicenseOption("sv_ontap_pri", "SnapVault Primary");
                yield return new LicenseOption("sv_ontap_sec", "SnapVault Secondary");
                yield return new LicenseOption("syncmirror_local", "SyncMirror");
                yield return new LicenseOption("multistore", "MultiStore");
                yield return new LicenseOption("snaplock", "SnapLock Compliance");
                yield return new LicenseOption("snaplock_enterprise", "SnapLock Enterprise");
            }
        }
    }
}
