namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    /// <summary>
    /// An interface for a use case that provides properties for all possible generic atomic workloads,
    /// such as "generic random IO workload" and "generic sequential IO workload."
    /// </summary>
    public interface IProvidesGenericUseCaseProperties : IUseCase
    {
        /// <summary>
        /// Gets or sets a DataSize_TiB, in units of [TiB].
        /// </summary>
        decimal DataSize_TiB { get; set; }

        /// <summary>
        /// Gets or sets a BlockTurnOverPerActiveDay_Percent, i.e. the percentage of blocks that turn-over in a workload that is active per day.
        /// </summary>
        decimal BlockTurnOverPerActiveDay_Percent { get; set; }

        /// <summary>
        /// Gets or sets a BlockTurnOverDailyOverlap_Percent, i.e. the overlap or re-hit percentage with turn-over in a workload that is active per day
        /// </summary>
        decimal BlockTurnOverDailyOverlap_Percent { get; set; }

        /// <summary>
        /// Gets or sets the Active Days Per Week (N=1..7 days), i.e. the number of days in a typical week of 7 days that the workload is active
        /// </summary>
        int ActiveDaysPerWeek { get; set; }

        /// <summary>
        /// Gets or sets a DataGrowthPerYear_Percent, i.e. the annual on-ward data growth for the workload 
        /// </summary>
        decimal DataGrowthPerYear_Percent { get; set; }

        /// <summary>
        /// Gets or sets an InternalDuplication_Percent, i.e. overall block level duplication within workload 
        /// This will fan-out from UseCase provisioning options to the child workloads, so there is no need to edit this property directly.
        /// </summary>
        decimal InternalDuplication_Percent { get; set; }

        /// <summary>
        /// Gets or sets a Compression_Percent, i.e. a percentage of blocks in the working set that do not need to be preserved as active workload
        /// data because they subsequently get over-written, or deleted.
        /// This will fan-out from UseCase provisioning options to the child workloads, so there is no need to edit this property directly.
        /// </summary>
        decimal Compression_Percent { get; set; }

        /// <summary>
        /// Gets or sets a deduplication + compression percentage, i.e. a percentage of blocks in the working set that do
        /// not need to be preserved as active workload data because they subsequently get over-written, or deleted.
        /// </summary>
        decimal DeduplicationPlusCompression_Percent { get; set; }
    }
}
