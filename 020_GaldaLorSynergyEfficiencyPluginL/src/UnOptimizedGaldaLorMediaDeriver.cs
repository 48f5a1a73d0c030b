/*
 * Sizes workloads with no space savings at all: the three benefit calculators return zero, clones
 * cost full copies of the data, and the primary drive type follows the StatusQuo disk flag instead
 * of the GaldaLor one. The base class Determine methods still run the flow and call these
 * overrides through virtual dispatch.
 */
using System;
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.RAID;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    /// <summary>
    /// A vendor specific deriver of storage media requirements, derived from the set of candidate workloads passed to an Efficiency Engine, that 
    /// takes an specifically unoptomised view, removing all attempts to save space through deduplication etc.
    /// </summary>
    [Serializable]
    public class UnOptimizedGaldaLorMediaDeriver : GaldaLorMediaDeriver, IVendorSpecificMediaDeriver
    {
        /// <summary>
        /// No dedup saving is counted, whatever the saving rules allow.
        /// </summary>
        public override decimal CalculateBenefitFromDeDup_GiB(IGenericAtomicWorkload atomicWorkload, decimal snapShotCost_GiB, decimal cloneCost_GiB)
        {
            return 0.0m;
        }

        public override decimal CalculateBenefitFromCompression_GiB(IGenericAtomicWorkload atomicWorkload,  decimal snapShotCost_GiB, decimal cloneCost_GiB)
        {
            return 0.0m;
        }

        public override decimal CalculateBenefitFromDedupeAndCompression_GiB(IGenericAtomicWorkload atomicWorkload,  decimal snapShotCost_GiB, decimal cloneCost_GiB)
        {
            return 0.0m;
        }

        /// <summary>
        /// Each clone is a full copy of the data. Example: 100 GiB of data with a clone count of 2
        /// adds 200 GiB.
        /// </summary>
        public override decimal CalculateCloneOverhead_GiB(IGenericAtomicWorkload atomicWorkload)
        {
            UseCaseProvisioningOptions provisioningOptions = atomicWorkload.UseCase.WorkloadProvisioningOptions;
            if (!provisioningOptions.GaldaLor_ClonesEnabled)
            {
                return 0m;
            }
            return atomicWorkload.DataSize_GiB * provisioningOptions.GaldaLor_CloneCountForFullWorkoad;
        }

        /// <summary>
        /// Same rule as the base class, but driven by the StatusQuo SATA flag.
        /// </summary>
        public override DriveType DetermineRoughDriveTypeForPrimaryStorageFromOurUseCaseDiskChoice(IUseCase useCase)
        {
            if (useCase.WorkloadProvisioningOptions.DiskChoice.StatusQuo_UseSata)
            {
                return DriveType.SATA;
            }
            return DriveType.FC_SAS;
        }
    }
}
