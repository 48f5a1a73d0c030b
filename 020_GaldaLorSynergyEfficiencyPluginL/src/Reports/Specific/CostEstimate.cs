/*
 * An amount of money in the currency of the cost basis it was worked out with.
 */
namespace GaldaLor.Synergy.EfficiencyPlugin.Logic.Reports.Specific
{
    public class CostEstimate
    {
        public CostEstimate(decimal amount, string currencyDisplayStr)
        {
            Amount = amount;
            CurrencyDisplayStr = currencyDisplayStr;
        }

        public decimal Amount { get; private set; }

        public string CurrencyDisplayStr { get; private set; }

        public override string ToString()
        {
            return string.Format("{0}{1:N0}", CurrencyDisplayStr, Amount);
        }
    }
}
