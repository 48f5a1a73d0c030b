/*
 * Default power and floor-space prices per currency, as SolutionOptions applies them.
 */
using System;

namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    /// <summary>
    /// The getters return constants in US dollars, so every instance gives the same prices and a
    /// serialized instance carries no state of its own.
    /// </summary>
    [Serializable]
    public class DollarCostBasis : ICostBasis
    {
        public decimal DefaultCostOfPower_perKwH { get { return 0.1013m; } }
        public decimal DefaultCostOfFloorSpace_perSquareMetre_perMonth { get { return 16.67m; } }
        public string CurrencyDisplayStr { get { return "$"; } }
        public CostCurrency Currency { get { return CostCurrency.USD; } }
    }

    /// <summary>
    /// The euro counterpart of DollarCostBasis: the same property set with its own constants, and
    /// the display string is the euro sign written as a Unicode escape.
    /// </summary>
    [Serializable]
    public class EuroCostBasis : ICostBasis
    {
        public decimal DefaultCostOfPower_perKwH { get { return 0.0800m; } }
        public decimal DefaultCostOfFloorSpace_perSquareMetre_perMonth { get { return 13.00m; } }
        public string CurrencyDisplayStr { get { return "\u20ac"; } }
        public CostCurrency Currency { get { return CostCurrency.EUR; } }
    }
}
