/*
 * Wraps a decimal count of kibibytes and converts it to larger binary units and to decimal SI
 * units. Moving to MiB, GiB or TiB divides by one, two or three steps of
 * BinaryStorageUnitShifters, and ToByte multiplies by one step. Every operator builds a new KiB,
 * so an existing value is never changed in place.
 */
namespace GaldaLor.Synergy.CommonMath.Units
{
	/// <summary>
	/// A unit of measurement for amounts of storage, scaled to base 1024
	/// </summary>		
	public class KiB
		: WrappedDecimal, IConvertToByte
	{
		// -----------------------------------------------------------------------
		public KiB( decimal value ) : base( value ) { }

		// -----------------------------------------------------------------------
		// -- begin conversions
		
		// -------------------------------------------------------------------
		public static explicit operator KiB ( decimal value ) 
		{
			// This conversion from a raw decimal is explicit, while MiB declares its decimal
			// conversion as implicit.
			return new KiB( value );
		}

		// -------------------------------------------------------------------
		public static KiB ByteValueToKiB( long bytevalue ) 
		{
			// The division is done on long integers before the cast to decimal, so any remainder
			// is dropped. For example, 1500 bytes becomes 1 KiB, and -1500 bytes becomes -1,
			// because the division truncates toward zero.
			return ( KiB )( decimal )( bytevalue / (1<<10) );
		}
		
		// -------------------------------------------------------------------
		public static implicit operator MiB ( KiB value ) 
		{
			// This divides by one binary step, which is the reverse of MiB's conversion to KiB, so
			// a round trip gives back the value apart from decimal rounding.
			return new MiB( value.Value / BinaryStorageUnitShifters.ShiftOne );
		}

		// -------------------------------------------------------------------
		public static implicit operator GiB ( KiB value ) 
		{
			return new GiB( value.Value / BinaryStorageUnitShifters.ShiftTwo );
		}
		
		// -------------------------------------------------------------------
		public static implicit operator TiB ( KiB value ) 
		{
			return new TiB( value.Value / BinaryStorageUnitShifters.ShiftThree );
		}
		
		// -------------------------------------------------------------------
		public static implicit operator MB ( KiB value ) 
		{
			// One KiB is 1024 bytes, or 1.024 thousand bytes. Multiplying by 1.024 first moves the
			// value into base 1000, and the decimal shifters then scale it to MB, GB or TB.
			return new MB( value.Value * 1.024m / DecimalStorageUnitShifters.ShiftOne );
		}
		 
		// -------------------------------------------------------------------
		public static implicit operator GB ( KiB value ) 
		{
			return new GB( value.Value * 1.024m / DecimalStorageUnitShifters.ShiftTwo );
		}
		
		// -------------------------------------------------------------------
		public static implicit operator TB ( KiB value ) 
		{
			return new TB( value.Value * 1.024m / DecimalStorageUnitShifters.ShiftThree );
		}
		
		
		// -------------------------------------------------------------------
		// -- end conversions
		// -------------------------------------------------------------------

		
		// -------------------------------------------------------------------
		public static KiB operator + ( KiB lval, KiB rval ) 
		{
			// The + and - operators only add or subtract the wrapped values. The * and / operators
			// take a plain decimal factor, and dividing by zero throws DivideByZeroException.
			return new KiB( lval.Value + rval.Value );
		}
		
		// -------------------------------------------------------------------
		public static KiB operator - ( KiB lval, KiB rval ) 
		{
			return new KiB( lval.Value - rval.Value );
		}
		
		// -------------------------------------------------------------------
		public static KiB operator * ( KiB lval, decimal rval ) 
		{
			return new KiB( lval.Value * rval );
		}

		// -------------------------------------------------------------------
		public static KiB operator / ( KiB lval, decimal rval ) 
		{
			return new KiB( lval.Value / rval );
		}
		
		// -------------------------------------------------------------------
		public decimal ToByte() 
		{
			// This is the same single binary step that the conversion to MiB divides by.
			return Value * BinaryStorageUnitShifters.ShiftOne;
		}
		
	}
}
