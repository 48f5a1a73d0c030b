/*
 * Bundles one conforming model with its drive summary, consumption, remaining headroom and
 * aggregate creation details, as yielded by DetermineConformingSystems.
 */
namespace GaldaLor.Synergy.QuickPlatformSelector.Model
{
    using GaldaLor.Synergy.CommonMath;
    using GaldaLor.Synergy.CommonMath.BuildSpec;

    public class ModelAndHeadRoomInformation
    {
        public ModelInformation Model { get; set; }

        public DriveSummary DriveSummaryInformation { get; set; }

        public DriveConsumptionInformation Consumption { get; set; }

        public HeadRoomInfomation HeadRoom { get; set; }

        public StorageSystemAggregateCreationInformation CreationInformation { get; set; }
    }
}
