/*
 * Lists the currencies a cost basis can use, and the interface that supplies default power and
 * floor-space unit costs together with their currency.
 */
namespace GaldaLor.Synergy.EfficiencyPlugin.Logic
{
    using GaldaLor.Synergy.EfficiencyPlugin.Logic.Localization;

    /// <summary>
    /// An enum for various currencies the customer could use.
    /// </summary>
    public enum CostCurrency
    {
        /// <summary>
        /// United States dollars
        /// </summary>
        USD,

        /// <summary>
        /// Euros
        /// </summary>
        EUR,
    }

    public interface ICostBasis
    {
        /// <summary>
        /// Gets default cost of power per KWH
        /// </summary>
        decimal DefaultCostOfPower_perKwH { get; }


        /// <summary>
        /// Gets default cost of floor space per square meter per month
        /// </summary>
        decimal DefaultCostOfFloorSpace_perSquareMetre_perMonth { get; }

        /// <summary>
        /// This is display text for amounts. Nothing here derives it from Currency.
        /// </summary>
        string CurrencyDisplayStr { get; }

        /// <summary>
        /// The enum value of the currency, kept separate from the display string above.
        /// </summary>
        CostCurrency Currency { get; }
    }
}
