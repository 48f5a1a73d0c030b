/*
 * Generic use case with file-share defaults: 10 TiB, 30 percent growth and internal duplication,
 * 50 percent compression, 65 percent combined savings, and both compression and deduplication
 * turned on in the provisioning options.
 */
using System;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    [Serializable]
    public class FileSharingUseCase : GenericUseCase
    {
        public FileSharingUseCase ( string name )
            : base ( name )
        {
        }

        public FileSharingUseCase ()
            : base ( "file sharing" )
        {
        }

        public override void SetDefaultGenericUseCaseProperties ()
        {
            // Uses the setters, so PropertyChanged fires for each value, but during construction
            // nothing has subscribed yet.
            BlockTurnOverPerActiveDay_Percent = 0.5m;
            DataGrowthPerYear_Percent = 30;
            InternalDuplication_Percent = 30;
            Compression_Percent = 50;
            DeduplicationPlusCompression_Percent = 65;
            DataSize_TiB = 10.0m;
            WorkloadProvisioningOptions.GaldaLor_UseCompression = true;
            WorkloadProvisioningOptions.GaldaLor_UseDeDuplication = true;
            DataOntapVersion = "Auto";
            Type = "File Sharing";
        }
    }
}
