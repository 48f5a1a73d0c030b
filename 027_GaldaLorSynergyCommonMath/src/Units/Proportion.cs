/*
 * Holds a fraction between 0 and 1, inclusive at both ends. It converts implicitly to and from
 * decimal and prints as a percentage.
 */
using System;

namespace GaldaLor.Synergy.CommonMath.Units
{
	[Serializable]
	public class Proportion
		: WrappedDecimal
	{
		public Proportion( decimal proportion )
			: base( proportion )
		{
			// The range check runs after the base constructor. Because the conversion from decimal
			// is implicit, assigning 1.5m or -0.1m also throws here.
			if ( proportion < 0 || proportion > 1 )
			{
				throw new ArgumentOutOfRangeException( "proportion" );
			}
		}
		
		// -------------------------------------------------------------------
		public override string ToString()
		{
			// The "p2" format multiplies by 100 and shows two decimals, so 0.125 prints as 12.50
			// percent, with the culture placing the sign.
			return Value.ToString( "p2" );
		}
		
		// -------------------------------------------------------------------
		public static implicit operator Proportion(decimal proportion)
		{
			return new Proportion(proportion);
		}
		
		// -------------------------------------------------------------------
		public static implicit operator decimal(Proportion proportion)
		{
			return proportion.Value;
		}
	}
}
