/*
 * Checks that an aggregate's raid groups are numbered contiguously and that each number is shared
 * by the expected number of plexes: 2 for a sync-mirrored aggregate and 1 otherwise.
 * FetchBeforeValidation stores the raid group collection in a field, so it must run before either
 * Validate override, because both read that field. Each broken rule adds a Fatal message and
 * checking goes on, so one aggregate can collect several messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class AggregateRaidGroupAndPlexNumbersMakeSense : AggregateSyncMirrorValidator
    {
        private ICollection<RaidGroup> raidGroups;
        protected override void FetchBeforeValidation()
        {
            this.raidGroups = GetValueAndAddTargets<INotifiableCollection<RaidGroup>>(a => a.RaidGroups);
        }

        protected override void ValidateSyncMirroredAggregate(Aggregate aggr)
        {

            ValidateRaidGroups(2);
        }

        protected override void ValidateNormalAggregate(Aggregate aggr)
        {
            ValidateRaidGroups(1);
        }

        private void ValidateRaidGroups(int expectedPlexCount)
        {
            ValidateRaidGroupNumbersAndPlexNumbers(expectedPlexCount);
        }

        private void ValidateRaidGroupNumbersAndPlexNumbers(int expectedPlexCount)
        {
            // Numbering starts at -1 if any group carries -1, otherwise at 0. This test reads
            // RaidGroupNumber directly, not through GetValueAndAddTargets.
            int startNumber = raidGroups.Where(rg => rg.RaidGroupNumber == -1).Count() > 0 ? -1 : 0;
            IEnumerable<int> raidGroupNumbers = raidGroups.Select(GetRaidGroupNumber).Distinct();
            // Integer division sets how many numbers are expected. For example, 4 groups with 2
            // plexes give Range(0, 2) = {0, 1}, or {-1, 0} when a -1 is present. 5 groups with 2
            // plexes also give 2 numbers.
            IEnumerable<int> expectedRaidGroupNumbers = Enumerable.Range(startNumber, raidGroups.Count / expectedPlexCount);
            // Expected numbers that no group carries show a gap in the sequence.
            var missingNumbers = expectedRaidGroupNumbers.Except(raidGroupNumbers);
            if (missingNumbers.Any()) Add.Fatal("raid group numbers not contiguous from 0");
            // Numbers that are carried but fall outside the expected range are reported separately
            // from gaps.
            var outOfRangeNumbers = raidGroupNumbers.Except(expectedRaidGroupNumbers);
            if (outOfRangeNumbers.Any()) Add.Fatal("out-of-range raid group numbers for raid count");
            // Every distinct number is checked, including out-of-range ones, so a bad number can
            // raise both range and plex-count messages.
            foreach (int raidGroupNumber in raidGroupNumbers)
            {
                ValidateRaidGroupsWithNumber(raidGroupNumber, expectedPlexCount);
            }
        }

        private int GetRaidGroupNumber(RaidGroup raidGroup)
        {
            return GetValueAndAddTargets(raidGroup, rg => rg.RaidGroupNumber);
        }

        private void ValidateRaidGroupsWithNumber(int raidGroupNumber, int expectedPlexCount)
        {
            var groups = raidGroups.Where(rg => rg.RaidGroupNumber == raidGroupNumber);
            int plexCount = groups.Count();
            if (plexCount != expectedPlexCount)
            {
                string msg = string.Format("raid group {0} has {1} plexes; expected {2}", raidGroupNumber, plexCount, expectedPlexCount);
                Add.Fatal(msg);
            }
            // Fewer distinct plex numbers than groups means at least two plexes share a plex
            // number. For example, plex numbers {0, 0} give 1 distinct value against 2 groups.
            if (groups.Select(rg => rg.PlexNumber).Distinct().Count() < plexCount)
            {
                string msg = string.Format("raid group {0} has plexes with duplicate plex number", raidGroupNumber);
                Add.Fatal(msg);
            }
        }
    }
}
