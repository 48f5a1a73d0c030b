/*
 * Checks that a LUN row has a multi-protocol type and a space reservation state, naming the LUN by
 * its full path in each failure.
 */
using LunRow = GaldaLor.Synergy.Model.Portability.PortableModel.LunRow;

namespace GaldaLor.Synergy.Asup.Parsing.SanityChecks
{
    public class SanityChecksLuns : SanityChecksOneAspect<LunRow>
    {
        public override void Check()
        {
            CheckMultiProtocol();
            CheckSpaceReservation();
        }

        /// <summary>
        /// Both failure messages identify the LUN only through its FullPath column.
        /// </summary>
        private static string RepresentLunInfo(LunRow lun)
        {
            return RowPuller.PullRow("path", lun, "FullPath");
        }

        private void CheckMultiProtocol()
        {
            if (SUT.IsMultiProtocolTypeNull())
                Fail("LUN has no multi-protocol type ({0})", RepresentLunInfo(SUT));
        }

        private void CheckSpaceReservation()
        {
            if (SUT.IsSpaceReservationIsEnabledNull())
                Fail("LUN has no space reservation state ({0})", RepresentLunInfo(SUT));
        }
    }
}
