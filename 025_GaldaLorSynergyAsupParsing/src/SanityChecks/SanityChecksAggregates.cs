/*
 * Sanity checks for an aggregate row: helper methods report a failure when the row has no name,
 * when any of its RAID groups has no disk drives, or when it has no RAID groups at all.
 */
using AggregateRow = GaldaLor.Synergy.Model.Portability.PortableModel.AggregateRow;
using DiskDriveRow = GaldaLor.Synergy.Model.Portability.PortableModel.DiskDriveRow;
using RaidGroupRow = GaldaLor.Synergy.Model.Portability.PortableModel.RaidGroupRow;

namespace GaldaLor.Synergy.Asup.Parsing.SanityChecks
{
    public class SanityChecksAggregates : SanityChecksOneAspect<AggregateRow>
    {
        public override void Check()
        {

        }

        private void CheckAggregateName()
        {
            if (string.IsNullOrEmpty(SUT.Name))
                Fail("aggregate with no name");
        }

        /// <summary>
        /// Fail is called for each RAID group that yields no drives, and the group count is tested
        /// only after every group has been visited.
        /// </summary>
        private void CheckDiskMembership()
        {
            int raidGroupCount = 0;
            foreach (RaidGroupRow raidGroup in SUT.GetRaidGroupRows())
            {
                raidGroupCount++;
                int diskCount = 0;
                foreach (DiskDriveRow drive in raidGroup.GetDiskDriveRows())
                {
                    diskCount++;
                }

                if (diskCount == 0)
                {
                    Fail("RAID group in aggregate {0} has no disks", SUT.Name);
                }
            }

            if (raidGroupCount == 0)
            {
                Fail("aggregate {0} has no RAID groups", SUT.Name);
            }
        }
    }
}
