/*
 * Megabyte amount (10^6 bytes) with implicit conversions to binary units by way of bytes, plus
 * arithmetic.
 */
using System;

namespace GaldaLor.Synergy.CommonMath.Units
{
    [Serializable]
    public class MB : WrappedDecimal, IConvertToByte
    {
        public MB(decimal value) : base(value) { }

        /// <summary>
        /// 1 MB is 1000000 bytes, which divided by 1024 gives 976.5625 KiB.
        /// </summary>
        public static implicit operator KiB(MB value) { return new KiB(value.ToByte() / BinaryStorageUnitShifters.ShiftOne); }
        public static explicit operator MB(decimal value) { return new MB(value); }
        public static implicit operator GiB(MB value) { return new GiB(value.ToByte() / BinaryStorageUnitShifters.ShiftThree); }
        public static implicit operator TiB(MB value) { return new TiB(value.ToByte() / BinaryStorageUnitShifters.ShiftFour); }

        public static MB operator +(MB lval, MB rval) { return new MB(lval.Value + rval.Value); }
        public static MB operator -(MB lval, MB rval) { return new MB(lval.Value - rval.Value); }
        public static MB operator *(MB lval, decimal rval) { return new MB(lval.Value * rval); }
        public static MB operator /(MB lval, decimal rval) { return new MB(lval.Value / rval); }

        public decimal ToByte()
        {
            return Value * DecimalStorageUnitShifters.ShiftTwo;
        }
    }
}
