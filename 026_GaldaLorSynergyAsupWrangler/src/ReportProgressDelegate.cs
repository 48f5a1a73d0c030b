/*
 * Callback signature carrying a message, a min, value and max range, and partial search results.
 */
namespace GaldaLor.Synergy.Asup.Wrangler
{
    public delegate void ReportProgressDelegate(string message, int minimum, int value, int maximum, AsupSearchResults partialResults);
}
