using System;
using System.Collections.Generic;
using System.Linq;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    /// <summary>
    /// These const comma-separated lists of ints can be dissected in very many places in the code.
    /// </summary>
    public static class CardSlotAssignmentParsingHelper
    {
        /// <summary>
        /// These const comma-separated lists of ints can be dissected in very many places in the code.
        /// </summary>
        public static int[] ParseSlotAssignments(string slotAssignments)
        {
            // Results are kept for the life of the process, keyed by the exact string. The same
            // array instance is returned each time, so callers must not modify it.
            if (cache.ContainsKey(slotAssignments))
            {
                return cache[slotAssignments];
            }
            
            var result = ParseSlotAssignments_Slowly(slotAssignments);

            cache[slotAssignments] = result;
            return result;
        }

        private static readonly Dictionary<string, int[]> cache = new Dictionary<string, int[]>();

        private static int[] ParseSlotAssignments_Slowly(string slotAssignments)
        {
            // "1,3" yields {1, 3}. Surrounding spaces are accepted, but an empty or non-numeric
            // entry throws FormatException.
            return slotAssignments.Split(',').Select(int.Parse).ToArray();
        }
    }
}
