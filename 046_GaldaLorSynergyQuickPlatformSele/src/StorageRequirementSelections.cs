/*
 * Serializable record of the user's storage inputs: an integer data size with its preferred units,
 * and proportions for SAN share, snap reserve, fractional reserve and deduplication savings.
 */
namespace GaldaLor.Synergy.QuickPlatformSelector.Model
{
    using System;
    using GaldaLor.Synergy.CommonMath.Units;

    [Serializable]
    public class StorageRequirementSelections
    {
        public int TotalDataSize { get; set; }

        public string UserPreferredUnits { get; set; }

        public Proportion SANProportion { get; set; }

        public Proportion SnapReserve { get; set; }

        public Proportion FractionalReserve { get; set; }

        public Proportion DeduplicationSavingsPercent { get; set; }
    }
}
