/*
 * Collects the figures shown for a result: the storage pool requirement and the NAS and SAN pool
 * requirements in TiB, plus drive summary, consumption, headroom and aggregate creation details.
 */
namespace GaldaLor.Synergy.QuickPlatformSelector.Model
{
    using GaldaLor.Synergy.CommonMath;
    using GaldaLor.Synergy.CommonMath.BuildSpec;
    using GaldaLor.Synergy.CommonMath.Units;

    public class ResultsWeNeedToPresent
    {
        public TiB StoragePoolRequirement { get; set; }

        public TiB NASPoolRequirement { get; set; }

        public TiB SANPoolRequirement { get; set; }

        public DriveSummary DriveSummaryInformation { get; set; }

        public DriveConsumptionInformation Consumption { get; set; }

        public HeadRoomInfomation HeadRoom { get; set; }

        public StorageSystemAggregateCreationInformation CreationInformation { get; set; }
    }
}
