/*
 * Disks and whole raw TB still free under a model's limits.
 */
namespace GaldaLor.Synergy.QuickPlatformSelector.Model
{
    public class HeadRoomInfomation
    {
        public int RemainingDisks { get; set; }

        public int RemainingRawTB { get; set; }
    }
}
