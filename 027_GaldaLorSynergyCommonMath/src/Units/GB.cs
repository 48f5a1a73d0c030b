/*
 * Gigabyte amount (10^9 bytes) with conversions to TB and both ways with GiB, plus arithmetic on
 * the wrapped value.
 */
using System;

namespace GaldaLor.Synergy.CommonMath.Units
{
    [Serializable]
    public class GB : WrappedDecimal, IConvertToByte
    {
        public GB(decimal value) : base(value) { }

        public static explicit operator GB(decimal value)
        {
            return new GB(value);
        }
        /// <summary>
        /// Divides by 1000, so 1500 GB becomes 1.5 TB.
        /// </summary>
        public static implicit operator TB(GB value)
        {
            return new TB(value.Value / DecimalStorageUnitShifters.ShiftOne);
        }

        /// <summary>
        /// Goes through bytes: 1 GB is 1000000000 bytes, divided by 1073741824 gives about 0.9313
        /// GiB.
        /// </summary>
        public static explicit operator GiB(GB value)
        {
            var v = value.ToByte();
            return new GiB(v / BinaryStorageUnitShifters.ShiftThree);
        }

        /// <summary>
        /// 1 GiB is 1073741824 bytes, which divided by 10^9 gives 1.073741824 GB.
        /// </summary>
        public static explicit operator GB(GiB value)
        {

            var v = value.Value * BinaryStorageUnitShifters.ShiftThree;
            return new GB(v / DecimalStorageUnitShifters.ShiftThree);
        }

        public static GB operator *(GB lval, int rval) { return new GB(lval.Value * rval); }
        public static GB operator +(GB lval, GB rval) { return new GB(lval.Value + rval.Value); }
        public static GB operator -(GB lval, GB rval) { return new GB(lval.Value - rval.Value); }

        public decimal ToByte()
        {
            return Value * DecimalStorageUnitShifters.ShiftThree;
        }
    }
}
