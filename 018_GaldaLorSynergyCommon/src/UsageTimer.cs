/*
 * Tracks how long the application has run and how much of that was idle, using a one-second
 * DispatcherTimer that ticks only at ApplicationIdle priority; GetMetricsValue reports total,
 * active and idle seconds.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace GaldaLor.Synergy.Common
{
	public class UsageTimer
	{
		double totalIdleTime = 0;
		DateTime startTime = DateTime.Now;
		/// <summary>
		/// Zero ticks means no idle mark is pending.
		/// </summary>
		DateTime lastIdleStart = new DateTime(0);

		public UsageTimer()
		{
			// This constructor starts the timer at once and needs Application.Current to exist.
			DispatcherTimer dt = new DispatcherTimer( TimeSpan.FromSeconds( 1 ) , DispatcherPriority.ApplicationIdle, ( sender , e ) => 
			{
				CheckForIdleTime();
			} , Application.Current.Dispatcher );
		}

		void CheckForIdleTime()
		{
			// Ticks alternate: one records a mark, the next adds the time since that mark to the
			// idle total and clears it, so a mark at 10.0 s and a tick at 11.2 s add 1.2 s.
			if ( this.lastIdleStart.Ticks > 0 )
			{
				TimeSpan elapsed = DateTime.Now.Subtract( this.lastIdleStart );
				double idleTime = elapsed.TotalSeconds;

				this.lastIdleStart = new DateTime(0);

				if ( idleTime > 0 )
				{
					totalIdleTime += idleTime;
				}
			}
			else
			{
				this.lastIdleStart = DateTime.Now;
			}
		}

		public string GetMetricsValue()
		{
			DateTime endDate = DateTime.Now;

			TimeSpan elapsed = endDate.Subtract( startTime );
			
			double totalTime = Math.Floor( elapsed.TotalSeconds );
			// Only the total is floored, so active time can be fractional: 125.7 s elapsed with
			// 40.5 s idle gives "125 84.5 40.5".
			double activeTime = totalTime - totalIdleTime;

			object[] args = new object[] { ' ', totalTime, activeTime, totalIdleTime };

			return string.Format( "{1}{0}{2}{0}{3}", args );
		}
	}
}
