/*
 * Wraps a decimal count of terabytes on a base 1000 scale. It steps down to GB with the decimal
 * shifters and converts to and from TiB through a byte count, which the TiB conversions declare as
 * explicit.
 */
namespace GaldaLor.Synergy.CommonMath.Units
{
	/// <summary>
	/// A unit of measurement for amounts of storage, scaled to base 1000
	/// </summary>
	public class TB
		: WrappedDecimal, IConvertToByte
	{
		// -----------------------------------------------------------------------
		public TB( decimal value ) : base( value ) { }

		// -----------------------------------------------------------------------
		// -- begin conversions
		
		// -------------------------------------------------------------------
		public static implicit operator GB ( TB value ) 
		{ 
			// Moving down one decimal unit multiplies by one decimal step.
			return new GB( value.Value * DecimalStorageUnitShifters.ShiftOne ); 
		}
		
		// -------------------------------------------------------------------
		public static explicit operator TB( decimal value ) 
		{
			return new TB( value );
		}
				
		// -------------------------------------------------------------------
		public static explicit operator TiB ( TB value ) 
		{
			// The value passes through bytes: it is multiplied by four decimal steps, then divided
			// by four binary steps.
			decimal bytevalue = value.ToByte();
			return new TiB( bytevalue / BinaryStorageUnitShifters.ShiftFour );
		}

		// -------------------------------------------------------------------
		public static explicit operator TB( TiB value ) 
		{
			decimal bytevalue = value.ToByte();
			// This reverses the conversion to TiB: the value is multiplied by four binary steps,
			// then divided by four decimal steps. A round trip returns the start value apart from
			// decimal rounding.
			return new TB( bytevalue / DecimalStorageUnitShifters.ShiftFour );
		}

		// -------------------------------------------------------------------
		// -- end conversions
		// -------------------------------------------------------------------
		
		// -------------------------------------------------------------------
		public decimal ToByte() 
		{			
			// Four decimal steps from TB down to bytes mirror TiB's four binary steps.
			return Value * DecimalStorageUnitShifters.ShiftFour;
		}
		
	}
}
