/*
 * Powers of 1000 as decimals, ShiftN being 1000 to the N, for moving between decimal units and
 * bytes.
 */
namespace GaldaLor.Synergy.CommonMath.Units
{
    internal static class DecimalStorageUnitShifters
    {
        internal static readonly decimal ShiftOne = 1000;
        internal static readonly decimal ShiftTwo = 1000000;     //1000 ^ 2
        internal static readonly decimal ShiftThree = 1000000000;    // 1000 ^ 3
        internal static readonly decimal ShiftFour = 1000000000000; //1000 ^ 4
    }
}
