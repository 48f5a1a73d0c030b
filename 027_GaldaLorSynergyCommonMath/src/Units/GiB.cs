/*
 * Gibibyte amount (1024^3 bytes) with implicit conversions to KiB, MiB and TiB and arithmetic by
 * decimal factors.
 */
using System;

namespace GaldaLor.Synergy.CommonMath.Units
{
    [Serializable]
    public class GiB : WrappedDecimal, IConvertToByte
    {
        public GiB(decimal value) : base(value) { }

        /// <summary>
        /// Multiplies by 1024^2, so 2 GiB becomes 2097152 KiB.
        /// </summary>
        public static implicit operator KiB(GiB value) { return new KiB(value.Value * BinaryStorageUnitShifters.ShiftTwo); }
        public static implicit operator MiB(GiB value) { return new MiB(value.Value * BinaryStorageUnitShifters.ShiftOne); }

        /// <summary>
        /// Implicit, unlike GB's explicit cast, so a bare decimal silently becomes GiB wherever one
        /// is expected.
        /// </summary>
        public static implicit operator GiB(decimal value)
        {
            return new GiB(value);
        }
        /// <summary>
        /// Divides by 1024, so 512 GiB becomes 0.5 TiB.
        /// </summary>
        public static implicit operator TiB(GiB value) { return new TiB(value.Value / BinaryStorageUnitShifters.ShiftOne); }

        public static GiB operator +(GiB lval, GiB rval) { return new GiB(lval.Value + rval.Value); }
        public static GiB operator -(GiB lval, GiB rval) { return new GiB(lval.Value - rval.Value); }
        public static GiB operator *(GiB lval, decimal rval) { return new GiB(lval.Value * rval); }
        public static GiB operator /(GiB lval, decimal rval) { return new GiB(lval.Value / rval); }

        public decimal ToByte()
        {
            return Value * BinaryStorageUnitShifters.ShiftThree;
        }
    }
}
