/*
 * Checks three spare-count calculators, each reporting QualifyingSparesRequired from the
 * properties set on it. The assertions run in sequence on one instance, so each expected value
 * depends on every property set before it, not only on the line just above.
 */
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.CommonMath.Spares;
using Xunit;

namespace GaldaLor.Synergy.Tests.CommonMath
{
    public class SparesTests
    {
        [Fact]
        public void Tr3838SparesFollowSystemSizeAndLevel()
        {
            var calculator = new TR3838SpareCountCalculator();
            Assert.Equal(0, calculator.QualifyingSparesRequired);       // no drives

            calculator.DriveCount = 100;                                // one RAID group
            Assert.Equal(2, calculator.QualifyingSparesRequired);
            calculator.RaidGroupCount = 5;                              // small system
            Assert.Equal(2, calculator.QualifyingSparesRequired);
            calculator.SparesLevel = SparesLevel.Maximum;
            Assert.Equal(4, calculator.QualifyingSparesRequired);
            // The entry-level flag brings this small system at maximum level back from 4 to 2, but
            // it no longer matters once the drive count makes the system medium.
            calculator.IsQualifiedEntryLevelSystem = true;
            Assert.Equal(2, calculator.QualifyingSparesRequired);
            calculator.DriveCount = 300;                                // medium, whatever the flag
            Assert.Equal(6, calculator.QualifyingSparesRequired);
            calculator.DriveCount = 1200;                               // big
            Assert.Equal(8, calculator.QualifyingSparesRequired);
        }

        [Fact]
        public void ManualSparesTakeTheLargerOfMinimumAndRatio()
        {
            var calculator = new ManualSpareCountCalculator { DriveCount = 100 };
            Assert.Equal(2, calculator.QualifyingSparesRequired);       // ceil(100/84) = 2, minimum 2

            calculator.DriveCount = 200;
            Assert.Equal(3, calculator.QualifyingSparesRequired);       // ceil(200/84) = 3
            calculator.CustomMinimumSparesPerDriveTypePerController = 0;
            Assert.Equal(0, calculator.QualifyingSparesRequired);       // a zero minimum turns spares off
        }

        [Fact]
        public void ESeriesSparesAreTwoPercentExceptForDdp()
        {
            // With the RAID type left at its default, no spares are required; RAID 6 then takes 2
            // percent of 120, which is 2.4, rounded up to 3.
            var calculator = new ESeriesSpareCountCalculator { DriveCount = 120 };
            Assert.Equal(0, calculator.QualifyingSparesRequired);

            calculator.RaidType = RaidType.RAID_6;
            Assert.Equal(3, calculator.QualifyingSparesRequired);       // ceil(2.4)
        }
    }
}
