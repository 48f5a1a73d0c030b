using System.Linq;
using System.Runtime.Serialization;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.CommonMath.RAID;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using Xunit;

namespace GaldaLor.Synergy.Tests.Building
{
    /// <summary>
    /// Planning drives into plexes and RAID groups. Drives are made uninitialized, since model
    /// objects can't be constructed under Mono.
    /// </summary>
    public class NewAggregateAssignmentPlanTests
    {
        /// <summary>Two plexes of 3 from 4 drives in pool 0: the one spare drive can't fill pool 1, so plex 0 is planned and plex 1 stays empty.</summary>
        [Fact]
        public void APlexWhosePoolCannotBeFilledIsPlannedEmpty()
        {
            var drives = Enumerable.Range(0, 4).Select(i => (Drive)FormatterServices.GetUninitializedObject(typeof(PhysicalDrive))).ToList();

            var plan = new NewAggregateAssignmentPlan(drives, null, RaidType.RAID_DP, 3, 2, 3, 0, AggregateType.Large64Bit);

            Assert.Equal(new[] { 0, 0, 0 }, plan.Select(a => a.PlexNumber));
            Assert.Equal(new[] { "parity", "dparity", "data" }, plan.Select(a => a.Role));
        }
    }
}
