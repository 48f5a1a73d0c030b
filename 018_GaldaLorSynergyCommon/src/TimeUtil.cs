/*
 * Static helpers for elapsed time and Unix-epoch seconds, each rounded down to whole units.
 */
using System;

namespace GaldaLor.Synergy.Common
{
	public class TimeUtil
	{
		static DateTime dateUnixOrigin = new DateTime( 1970, 1, 1, 0, 0, 0, DateTimeKind.Utc );

		/// <summary>
		/// Measures against local DateTime.Now, so dateStart should be a local time; 90.9 seconds
		/// elapsed gives 90.
		/// </summary>
		public static double GetElapsedSeconds( DateTime dateStart )
		{
			TimeSpan elapsed = DateTime.Now - dateStart;

			double seconds = Math.Floor( elapsed.TotalSeconds );

			return seconds;
		}

		public static double GetElapsedMilliseconds( DateTime dateStart )
		{
			TimeSpan elapsed = DateTime.Now - dateStart;

			double milliseconds = Math.Floor( elapsed.TotalMilliseconds );

			return milliseconds;
		}

		public static double GetUnixTime()
		{
			TimeSpan elapsed = DateTime.UtcNow - dateUnixOrigin;
			double seconds = elapsed.TotalSeconds;

			return Math.Floor( seconds );
		}

		public static double ConvertToUnixTime( DateTime theDate )
		{
			// ToUniversalTime treats a date of Unspecified kind as local before the subtraction.
			TimeSpan elapsed = theDate.ToUniversalTime() - dateUnixOrigin;
			double seconds = elapsed.TotalSeconds;

			return Math.Floor( seconds );
		}

		public static DateTime ConvertFromUnixTime( int unixTime )
		{
			// The result is converted to local time; 0 gives the epoch in the local zone.
			return dateUnixOrigin.AddSeconds( unixTime ).ToLocalTime();
		}
	}
}
