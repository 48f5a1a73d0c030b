/*
 * Records what one sized solution uses: disk counts, raw capacity in whole TB, and shelf and port
 * counts.
 */
namespace GaldaLor.Synergy.QuickPlatformSelector.Model
{
    using GaldaLor.Synergy.CommonMath;

    public class DriveConsumptionInformation
    {
        public DriveCountSummary ConsumedDisks { get; set; }

        public int ConsumedRawTB { get; set; }

        public ShelfAndPortCountSummary ConsumedShelvesAndPorts { get; set; }
    }
}
