/*
 * Records an aggregate along with its drive count and the capacity summary of its first drive.
 */
using System.Linq;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageWorkBench.Model
{
    public class RecordedAggrDriveInfo
    {
        public RecordedAggrDriveInfo(Aggregate aggr)
        {
            Aggregate = aggr;
            if (aggr.Drives != null && aggr.Drives.Count > 0)
            {
                // The first drive must be a PhysicalDrive. Its model's summary stands for the
                // whole aggregate. With no drives, DriveSummary keeps its default and the count is
                // 0.
                var physicalDrive = (PhysicalDrive)aggr.Drives.First();
                DriveSummary = physicalDrive.PhysicalModelIfKnown.GetCapacitySummary();
            }
            NumberOfDrives = aggr.Drives != null ? aggr.Drives.Count : 0;
        }
        public Aggregate Aggregate { get; set; }
        public DriveSummary DriveSummary { get; set; }
        public int NumberOfDrives { get; set; }
    }
}
