/*
 * Checks that a controller row owns at least one aggregate, one volume and one disk drive, in that
 * order, reporting each gap through Fail with the controller name.
 */
using ControllerRow = GaldaLor.Synergy.Model.Portability.PortableModel.ControllerRow;

namespace GaldaLor.Synergy.Asup.Parsing.SanityChecks
{
    public class SanityChecksControllers : SanityChecksOneAspect<ControllerRow>
    {
        public override void Check()
        {
            CheckAggregateCountForController();
            CheckVolumeCountForController();
            CheckDiskDriveCountForController();
        }

        private void CheckAggregateCountForController()
        {
            // Length below one means the controller has no child aggregate rows; volumes and
            // drives use the same test.
            if (SUT.GetAggregateRows().Length < 1)
                Fail("no aggregates for controller {0}", SUT.Name);
        }

        private void CheckVolumeCountForController()
        {
            if (SUT.GetVolumeRows().Length < 1)
                Fail("no volumes for {0}", SUT.Name);
        }

        private void CheckDiskDriveCountForController()
        {
            if (SUT.GetDiskDriveRows().Length < 1)
                Fail("no disk drives for controller {0}", SUT.Name);
        }
    }
}
