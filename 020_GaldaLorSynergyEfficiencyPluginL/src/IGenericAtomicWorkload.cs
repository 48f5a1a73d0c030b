namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    /// <summary>
    /// Interface for generic atomic workloads, such as "generic random IO workload" and "generic sequential IO workload."
    /// </summary>
    public interface IGenericAtomicWorkload : IAtomicWorkload
    {
        /// <summary>
        /// Gets an InternalDuplication_Percent, i.e. overall block level duplication within workload 
        /// This will fan-out from UseCase provisioning options to the child workloads, so there is no need to edit this property directly.
        /// </summary>
        decimal InternalDuplication_Percent { get; }

        /// <summary>
        /// Gets a Compression_Percent, i.e. a percentage of blocks in the working set that do not need to be preserved as active workload
        /// data because they subsequently get over-written, or deleted.
        /// This will fan-out from UseCase provisioning options to the child workloads, so there is no need to edit this property directly.
        /// </summary>
        decimal Compression_Percent { get; }
        
        /// <summary>
        /// Gets a deduplication + compression percentage, i.e. a percentage of blocks in the working set that do
        /// not need to be preserved as active workload data because they subsequently get over-written, or deleted.
        /// </summary>
        decimal DeduplicationPlusCompression_Percent { get; }
        
        /// <summary>
        /// Gets a BlockTurnOverPerActiveDay_Percent, i.e. the percentage of blocks that turn-over in a workload that is active per day.
        /// This will fan-out from UseCase provisioning options to the child workloads, so there is no need to edit this property directly.
        /// </summary>
        decimal BlockTurnOverPerActiveDay_Percent { get; }

        /// <summary>
        /// Gets a BlockTurnOverDailyOverlap_Percent, i.e. the overlap or re-hit percentage with turn-over in a workload that is active per day
        /// This will fan-out from UseCase provisioning options to the child workloads, so there is no need to edit this property directly.
        /// </summary>
        decimal BlockTurnOverDailyOverlap_Percent { get; }
        
        /// <summary>
        /// Gets Active Days Per Week (N=1..7 days), i.e. the number of days in a typical week of 7 days that the workload is active
        /// This will fan-out from UseCase provisioning options to the child workloads, so there is no need to edit this property directly.
        /// </summary>
        int ActiveDaysPerWeek { get; }
    }
}
