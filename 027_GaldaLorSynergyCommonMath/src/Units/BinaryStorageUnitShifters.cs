/*
 * Powers of 1024 as decimals, ShiftN being 1024 to the N, for moving between binary units and
 * bytes.
 */
namespace GaldaLor.Synergy.CommonMath.Units
{
    internal static class BinaryStorageUnitShifters
    {
        internal static readonly decimal ShiftOne = 1024;
        internal static readonly decimal ShiftTwo = 1048576;     //1024 ^ 2
        internal static readonly decimal ShiftThree = 1073741824;    // 1024 ^ 3
        internal static readonly decimal ShiftFour = 1099511627776; //1024 ^ 4
    }
}
