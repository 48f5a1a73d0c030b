/*
 * Checks that a volume row has a non-empty name and a containing aggregate id; the volume name
 * appears in the second failure message.
 */
using VolumeRow = GaldaLor.Synergy.Model.Portability.PortableModel.VolumeRow;

namespace GaldaLor.Synergy.Asup.Parsing.SanityChecks
{
    public class SanityChecksVolumes : SanityChecksOneAspect<VolumeRow>
    {
        public override void Check()
        {
            CheckVolumeName();
            CheckVolumeParentAggregate();
        }

        private void CheckVolumeName()
        {
            // Null and empty names both fail.
            if (string.IsNullOrEmpty(SUT.Name))
                Fail("volume with no name");
        }

        private void CheckVolumeParentAggregate()
        {
            if (SUT.IsAggregateIdNull())
                Fail("volume {0} has no containing aggregate", SUT.Name);
        }
    }
}
