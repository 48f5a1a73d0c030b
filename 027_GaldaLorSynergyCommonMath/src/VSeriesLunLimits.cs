/*
 * Picks the smallest and largest size allowed for a third-party drive for a platform row. It
 * compares the row's Version, converted to OntapVersion, against thresholds from highest to lowest
 * and returns at the first one that matches. The result is a Tuple whose first item is the minimum
 * and second the maximum, both in bytePerGB units.
 */
using System;
using GaldaLor.Synergy.CommonMath.Units;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.CommonMath
{
	public static class VSeriesLunLimits
	{
		/// <summary>
		/// 1048576000 fits in an int, but multiplying it by any size factor would not, which is why
		/// each maximum casts to long first.
		/// </summary>
		private static readonly int bytePerGB = 1048576000;
		public static Tuple<int, long> GetThirdPartyDriveSizeLimits( this BoundPlatformOSRow boundPlatform )
		{
			var Version = ( OntapVersion ) boundPlatform.Version;
			var maximumSize = 0L;
			var minLunSize = 0;

			// For example, a version that is at least "7.3.3" but below "8.0" fails the first two
			// checks and gets 2048 units.
			if ( Version >= ( OntapVersion ) "8.0.2" )
			{
				// Here 3072 times 1048576000 is 3,221,225,472,000, well past int's limit of about
				// 2.1 billion.
				maximumSize = 3072 * ( long ) bytePerGB;
				minLunSize = bytePerGB;
				return new Tuple<int, long>(minLunSize,maximumSize);

			}

			if ( Version >= ( OntapVersion ) "8.0" )
			{
				maximumSize = 2048*(long)bytePerGB;
				minLunSize = bytePerGB;
				return new Tuple<int, long>(minLunSize,maximumSize);
			}

			if ( Version >= ( OntapVersion ) "7.3.3" )
			{
				maximumSize = 2048*(long)bytePerGB;
				minLunSize = bytePerGB;
				return new Tuple<int, long>(minLunSize,maximumSize);
			}

			if ( Version >= ( OntapVersion ) "7.3" )
			{
				maximumSize = 1024*(long)bytePerGB;
				minLunSize = bytePerGB;
				return new Tuple<int, long>(minLunSize,maximumSize);
			}

			if ( Version >= ( OntapVersion ) "7.2.4" )
			{
				maximumSize = 1024*(long)bytePerGB;
				minLunSize = bytePerGB;
				return new Tuple<int, long>(minLunSize,maximumSize);
			}

			if ( Version >= ( OntapVersion ) "7.2.3" )
			{
				maximumSize = 750*(long)bytePerGB;
				minLunSize = bytePerGB;
				return new Tuple<int, long>(minLunSize,maximumSize);
			}
			// A version below every threshold falls through to a 500-unit maximum. The minimum is
			// one bytePerGB in every branch.
			maximumSize = 500*(long)bytePerGB;
			minLunSize = bytePerGB;
			return new Tuple<int, long>(minLunSize,maximumSize);
			
		}
	}
}
