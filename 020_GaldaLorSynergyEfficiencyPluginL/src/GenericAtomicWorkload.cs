/*
 * The one atomic workload of a generic use case for a year: the use case's settings, with the data
 * grown by DataGrowthPerYear_Percent for each year since purchase (year 0 is the purchase size).
 */
using System;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    [Serializable]
    public class GenericAtomicWorkload : AbstractAtomicWorkload, IGenericAtomicWorkload
    {
        private readonly IProvidesGenericUseCaseProperties properties;

        public GenericAtomicWorkload(IProvidesGenericUseCaseProperties useCase, int yearsSincePurchase)
            : base(useCase, yearsSincePurchase)
        {
            properties = useCase;
        }

        public override string DefaultName { get { return "generic workload"; } }

        public override decimal DataSize_GiB
        {
            get { return properties.DataSize_TiB * 1024m * GrowthFactor(properties.DataGrowthPerYear_Percent, YearsSincePurchase); }
        }

        public decimal InternalDuplication_Percent { get { return properties.InternalDuplication_Percent; } }
        public decimal Compression_Percent { get { return properties.Compression_Percent; } }
        public decimal DeduplicationPlusCompression_Percent { get { return properties.DeduplicationPlusCompression_Percent; } }
        public decimal BlockTurnOverPerActiveDay_Percent { get { return properties.BlockTurnOverPerActiveDay_Percent; } }
        public decimal BlockTurnOverDailyOverlap_Percent { get { return properties.BlockTurnOverDailyOverlap_Percent; } }
        public int ActiveDaysPerWeek { get { return properties.ActiveDaysPerWeek; } }

        /// <summary>(1 + growth)^years; for 30 percent and 2 years 1.69.</summary>
        internal static decimal GrowthFactor(decimal growthPerYear_Percent, int years)
        {
            decimal factor = 1m;
            for (int i = 0; i < years; i++)
            {
                factor *= 1m + growthPerYear_Percent / 100m;
            }
            return factor;
        }
    }
}
