/*
 * Wraps a decimal count of tebibytes and converts it down to KiB, MiB and GiB by multiplying by
 * three, two or one binary steps. It also supports arithmetic that returns a new TiB. Because
 * ToByte uses four steps, a TiB agrees with the byte count of its KiB form: three steps to KiB,
 * then one step in KiB.ToByte.
 */
using System;

namespace GaldaLor.Synergy.CommonMath.Units
{
	/// <summary>
	/// A unit of measurement for amounts of storage, scaled to base 1024
	/// </summary>
	[Serializable]
	public class TiB
		: WrappedDecimal, IConvertToByte
	{
		// -----------------------------------------------------------------------
		public TiB( decimal value ) : base( value ) { }


		// -----------------------------------------------------------------------
		// -- begin conversions
		
		// -------------------------------------------------------------------
		public static implicit operator KiB ( TiB value ) 
		{
			// Each smaller unit multiplies by one more binary step: one step to GiB, two to MiB
			// and three to KiB.
			return new KiB( value.Value * BinaryStorageUnitShifters.ShiftThree );
		}
		
		// -------------------------------------------------------------------
		public static implicit operator MiB ( TiB value ) 
		{
			return new MiB( value.Value * BinaryStorageUnitShifters.ShiftTwo );
		}

		// -------------------------------------------------------------------
		public static implicit operator GiB ( TiB value ) 
		{
			return new GiB( value.Value * BinaryStorageUnitShifters.ShiftOne );
		}
				
		// -------------------------------------------------------------------
		public static explicit operator TiB( decimal value ) 
		{
			// A decimal only becomes a TiB through an explicit cast, unlike MiB.
			return new TiB( value );
		}
		// -------------------------------------------------------------------
		// -- end conversions
		// -------------------------------------------------------------------
		
		// -------------------------------------------------------------------
		public static TiB operator + ( TiB lval, TiB rval ) 
		{
			// The + and - operators combine the wrapped values, and * and / scale by a unitless
			// decimal; a zero divisor throws DivideByZeroException.
			return new TiB( lval.Value + rval.Value );
		}
		
		// -------------------------------------------------------------------
		public static TiB operator - ( TiB lval, TiB rval ) 
		{
			return new TiB( lval.Value - rval.Value );
		}
		
		// -------------------------------------------------------------------
		public static TiB operator * ( TiB lval, decimal rval ) 
		{
			return new TiB( lval.Value * rval );
		}

		// -------------------------------------------------------------------
		public static TiB operator / ( TiB lval, decimal rval ) 
		{
			return new TiB( lval.Value / rval );
		}
		
		// -------------------------------------------------------------------
		public decimal ToByte() 
		{
			// TB's explicit conversion from TiB depends on this byte count before it divides by
			// the decimal shifters.
			return Value * BinaryStorageUnitShifters.ShiftFour;
		}
		
	}
}
