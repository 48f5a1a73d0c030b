/*
 * Kilobyte amount (1000 bytes) with implicit conversions to larger decimal and binary units.
 * Decimal targets divide the value by a power of 1000. Binary targets first go to bytes and then
 * divide by a power of 1024.
 */
namespace GaldaLor.Synergy.CommonMath.Units
{
    public class KB : WrappedDecimal, IConvertToByte
    {
        public KB(decimal value) : base(value) { }
        public static explicit operator KB(decimal value) { return new KB(value); }
        
        /// <summary>
        /// The division is on longs before the cast, so the remainder is dropped: 1999 bytes gives
        /// 1 KB.
        /// </summary>
        public static KB ByteValueToKB(long bytevalue)
        {
            return (KB)(decimal)(bytevalue / 1000);
        }      

        public static implicit operator MB(KB value) { return new MB(value.Value / DecimalStorageUnitShifters.ShiftOne); }
        public static implicit operator GB(KB value) { return new GB(value.Value / DecimalStorageUnitShifters.ShiftTwo); }
        public static implicit operator TB(KB value) { return new TB(value.Value / DecimalStorageUnitShifters.ShiftThree); }

        /// <summary>
        /// 1 KB is 1000 bytes, which divided by 1048576 gives about 0.000954 MiB.
        /// </summary>
        public static implicit operator MiB(KB value) { return new MiB(value.ToByte() / BinaryStorageUnitShifters.ShiftTwo); }
        public static implicit operator GiB(KB value) { return new GiB(value.ToByte() / BinaryStorageUnitShifters.ShiftThree); }
        public static implicit operator TiB(KB value) { return new TiB(value.ToByte() / BinaryStorageUnitShifters.ShiftFour); }

        public static KB operator +(KB lval, KB rval) { return new KB(lval.Value + rval.Value); }
        public static KB operator -(KB lval, KB rval) { return new KB(lval.Value - rval.Value); }
        public static KB operator *(KB lval, decimal rval) { return new KB(lval.Value * rval); }
        public static KB operator /(KB lval, decimal rval) { return new KB(lval.Value / rval); }

        public decimal ToByte()
        {
            return Value * DecimalStorageUnitShifters.ShiftOne;
        }
    }
}
