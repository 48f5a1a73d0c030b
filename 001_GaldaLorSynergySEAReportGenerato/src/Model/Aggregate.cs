/*
 * One aggregate of a storage system: space figures in KB, whether it is RAID-DP and the drive types
 * of its RAID groups.
 */
namespace GaldaLor.Synergy.SEA.Model
{
    public class Aggregate
    {
        public string Name { get; set; }
        public long SizeInKB { get; set; }
        public long AvailableInKB { get; set; }
        public long UsedInKB { get; set; }
        public bool IsRaidDP { get; set; }
        public string Type { get; set; }
    }
}
