namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    /// <summary>
    /// Identifies the kind of chart we want to make.
    /// </summary>
    public enum ISeriesChartIndex
    {
        /// <summary>
        /// The 4-year cost of environment
        /// </summary>
        FourYearCostOfEnvironment = 1,

        /// <summary>
        /// The 4-year cost of cooling
        /// </summary>
        FourYearCoolingRequirement = 2,

        /// <summary>
        /// What's the cost of consuming capacity in year 1?
        /// </summary>
        YearOneContributions = 3,

        /// <summary>
        /// 4-year storage system count
        /// </summary>
        FourYearStorageSystemCount = 4,

        /// <summary>
        /// 4-year disk shelf count
        /// </summary>
        FourYearShelfCount = 5,

        /// <summary>
        /// 4-year space requirement
        /// </summary>
        FourYearRackSpaceRequirement = 6,

        /// <summary>
        /// 4-year disk type, e.g. SATA, SAS, SSD
        /// </summary>
        FourYearDiskType = 7,

        /// <summary>
        /// Year 1  - disk role: Host, Replication, Snapshot, Parity, Spare
        /// </summary>
        YearOneDiskRole = 8,

        /// <summary>
        /// 4-year disk role: Host, Replication, Snapshot, Parity, Spare
        /// </summary>
        FourYearDiskRole = 9,

        /// <summary>
        /// Anything not of the above that you really want to chart? Make a new one.
        /// </summary>
        Other = 999,
    }
}
