/*
 * Extension methods build short, readable summaries of shelves, drives and stacks. A stack's text
 * comes from its shelves: the model names are grouped by ToWellFormedEnglishListOfThisManyOfThat,
 * and then all the drives are grouped by each drive's capacity-and-speed text. A null result from
 * that grouping falls back to "no drives", or to "empty stack" for a whole stack. A single shelf's
 * text also adds its number and, when its first drive is in a pool above zero, that pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.ViewModelSupport;
using static GaldaLor.Synergy.Data.DM;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.DiskShelves
{
    public static class DescribesStacksAndShelvesAndDrives
    {
        /// <summary>
        /// Gives the form "&lt;model&gt; w/ &lt;drive groups&gt; (ID: 3 Pool: 1)". The ID always
        /// appears; the pool appears only when the shelf has drives and the first one's pool is
        /// above zero.
        /// </summary>
        public static string GetDescription(this Shelf shelf)
        {
            var driveCountString = shelf.Drives.ToWellFormedEnglishListOfThisManyOfThat(GetDescription);
            return string.Format("{0} w/ {1} (ID: {2}{3})", GetModelName(shelf), driveCountString ?? "no drives", shelf.Number, GetPoolInfo(shelf));
        }

        private static string GetPoolInfo(this Shelf shelf)
        {
            if (shelf.Drives.Any())
            {
                // Only the first drive's pool is read, so the text reflects that one drive.
                if (shelf.Drives.First().Pool > 0)
                {
                    return string.Format(" Pool: {0}", shelf.Drives.First().Pool);
                }
            }
            return string.Empty;
        }

        private static string GetModelName(this Shelf shelf)
        {
            if (shelf.ShelfModelIfKnown == null)
            {
                return "unknown";
            }
            else
            {
                return shelf.ShelfModelIfKnown.ShelfName;
            }
        }
        public static string GetDescription(this Drive drive)
        {
            // Renders 1200 GB at 10 kRPM as "1.2TB at 10.0k"; the N1 format always keeps one
            // decimal place for the speed.
            return string.Format("{0} at {1:N1}k", GetShortDriveCapacityDescription(drive.CapacitySummary.RawMarketingCapacity.Value), drive.CapacitySummary.RotationalSpeed_kRPM);
        }

        private static string GetShortDriveCapacityDescription(decimal gigabtyes)
        {
            // Above 999 GB the size is shown in decimal terabytes, rounded to one place with
            // Math.Round's default to-even rule. So 2000 gives "2TB", 1250 gives 1.2 and "1.2TB",
            // 1999 rounds to 2.0 and "2TB", and 999 or below stays in GB, such as "900GB".
            if (gigabtyes > 999m)
            {
                var tbs = Math.Round(gigabtyes / 1000m, 1);
                // The fractional test drops a trailing ".0", so whole terabytes print without a
                // decimal.
                if (tbs - Math.Truncate(tbs) > 0m)
                {
                    return string.Format("{0:N1}TB", tbs);
                }
                return string.Format("{0:N0}TB", tbs);
            }
            return string.Format("{0:N0}GB", gigabtyes);
        }

        public static string GetDescription(this Stack stack)
        {
            if (stack == null)
            {
                return "(null)";
            }
            // A null description of the shelf list means the stack has no shelves, which becomes
            // "empty stack".
            return stack.Shelves.GetDescription() ?? "empty stack";
        }

        public static string GetDescription(this IEnumerable<Shelf> shelves)
        {
            var modelDescriptions = shelves.ToWellFormedEnglishListOfThisManyOfThat(shelf => GetModelName(shelf));

            // Returning null rather than text lets callers choose their own wording for an empty
            // set.
            if (modelDescriptions == null)
            {
                return null;
            }

            var driveCountString = shelves.SelectMany(s => s.Drives)
                .ToWellFormedEnglishListOfThisManyOfThat(drive => drive.GetDescription());

            return string.Format("{0} w/ {1}", modelDescriptions, driveCountString ?? "no drives");
        }

        private static string GetStackDescriptionForEmptyStack(Stack stack)
        {
            return "empty stack";
        }

        /// <summary>
        /// Sums the drive counts of every shelf in the stack.
        /// </summary>
        private static int GetDriveCount(Stack stack)
        {
            int driveCount = 0;
            stack.Shelves.ToList().ForEach(s => driveCount += s.Drives.Count);
            return driveCount;
        }

        private static string GetShortStackIdentifier(Stack stack)
        {
            // Takes the first four characters of the identifier's text; an identifier shorter than
            // four characters throws.
            return stack.Identifier.ToString().Substring(0, 4);
        }
    }
}
