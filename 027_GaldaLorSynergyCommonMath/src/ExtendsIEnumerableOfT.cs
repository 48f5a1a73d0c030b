/*
 * Copies a sequence into a new HashSet, which drops duplicates.
 */
using System.Collections.Generic;

namespace GaldaLor.Synergy.CommonMath
{
    public static class ExtendsIEnumerableOfT
    {
        public static HashSet<T> ToHashSet<T>(this IEnumerable<T> sequence)
        {
            return new HashSet<T>(sequence);
        }
    }
}
