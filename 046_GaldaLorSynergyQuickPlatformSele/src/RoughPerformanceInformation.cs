/*
 * Holds one settable decimal figure, zero until assigned, with no validation.
 */
namespace GaldaLor.Synergy.QuickPlatformSelector.Model
{
    public class RoughPerformanceInformation
    {
        public decimal RoughlyEstimatedRandomReadsFromDisk_IOPS { get; set; }
    }
}
