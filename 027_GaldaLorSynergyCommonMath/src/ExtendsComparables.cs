/*
 * Clamps a comparable value into the range from min to max, for example Constrain(12, 0, 10)
 * returns 10.
 */
using System;

namespace GaldaLor.Synergy.CommonMath
{
    public static class ExtendsComparables
    {
        public static T Constrain<T>(this T value, T min, T max) where T : IComparable<T>
        {
            if (value.CompareTo(min) < 0) return min;
            if (value.CompareTo(max) > 0) return max;
            return value;
        }
    }
}
