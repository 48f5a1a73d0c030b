using System;
using System.Windows.Threading;

namespace GaldaLor.Synergy.Core.ViewModelSupport.Timers
{
	/// <summary>
	/// Runs an action once, a delay after the last Start, on the dispatcher of the thread that
	/// made the timer.
	/// </summary>
	public class ActionTimer
	{
		private readonly DispatcherTimer timer;
		private readonly Action action;

		public ActionTimer(int delay_ms, Action action)
		{
			this.action = action;
			timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(delay_ms) };
			timer.Tick += (s, e) => Tick();
		}

		/// <summary>Starts the timer, restarting the countdown if it is already running.</summary>
		public void Start()
		{
			timer.Stop();
			timer.Start();
		}

		private void Tick()
		{
			timer.Stop();
			action();
		}
	}
}
