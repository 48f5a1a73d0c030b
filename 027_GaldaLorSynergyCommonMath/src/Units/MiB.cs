/*
 * Wraps a decimal count of mebibytes and converts it down to KiB and up to GiB and TiB using the
 * binary shifters. A decimal converts to MiB implicitly, so plain numbers can be passed wherever a
 * MiB is expected.
 */
namespace GaldaLor.Synergy.CommonMath.Units
{
	/// <summary>
	/// A unit of measurement for amounts of storage, scaled to base 1024
	/// </summary>		
	public class MiB
		: WrappedDecimal, IConvertToByte
	{
		// -----------------------------------------------------------------------
		public MiB( decimal value ) : base( value ) { }


		// -----------------------------------------------------------------------
		// -- begin conversions
		
		// -------------------------------------------------------------------
		public static implicit operator KiB ( MiB value ) 
		{
			// Moving down one unit multiplies by one binary step, and moving up divides, so MiB
			// and KiB convert back and forth without a byte-level step.
			return new KiB( value.Value * BinaryStorageUnitShifters.ShiftOne );
		}
		
		// -------------------------------------------------------------------
		public static implicit operator MiB( decimal value ) 
		{
			return new MiB( value );
		}
		
		// -------------------------------------------------------------------
		public static implicit operator GiB ( MiB value ) 
		{
			// To GiB this divides by one binary step, and to TiB it divides by two.
			return new GiB( value.Value / BinaryStorageUnitShifters.ShiftOne );
		}

		// -------------------------------------------------------------------
		public static implicit operator TiB ( MiB value ) 
		{
			return new TiB( value.Value / BinaryStorageUnitShifters.ShiftTwo );
		}
				
		// -------------------------------------------------------------------
		// -- end conversions
		// -------------------------------------------------------------------
		
		// -------------------------------------------------------------------
		public static MiB operator + ( MiB lval, MiB rval ) 
		{
			// Arithmetic always returns a new MiB, and a * or / factor is a unitless decimal.
			return new MiB( lval.Value + rval.Value );
		}
		
		// -------------------------------------------------------------------
		public static MiB operator - ( MiB lval, MiB rval ) 
		{
			return new MiB( lval.Value - rval.Value );
		}
		
		// -------------------------------------------------------------------
		public static MiB operator * ( MiB lval, decimal rval ) 
		{
			return new MiB( lval.Value * rval );
		}

		// -------------------------------------------------------------------
		public static MiB operator / ( MiB lval, decimal rval ) 
		{
			return new MiB( lval.Value / rval );
		}
		
		// -------------------------------------------------------------------
		public decimal ToByte() 
		{
			// This multiplies by two binary steps, one more than KiB uses, because MiB is one
			// binary unit larger.
			return Value * BinaryStorageUnitShifters.ShiftTwo;
		}
		
	}
}
