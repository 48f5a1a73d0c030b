using System;
using System.Windows.Threading;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    /// <summary>
    /// Class that is a timer with a non-zero delay, which executes 
    /// an action designated at construction.
    /// </summary>
    public class ActionTimer
    {
        #region -- private properties --

        private readonly Timer timer;
        private readonly Action action;

        #endregion // private properties

        #region Constructors & Destructor
        /// <summary>
        /// Constructor takes designated delay and action.
        /// </summary>
        /// <param name="delay_ms">time in milliseconds</param>
        /// <param name="action">action to be performed after delay</param>
        public ActionTimer(int delay_ms, Action action)
        {
            this.action = action;
            timer = TimerFactory.Current.MakeTimer();
            // The delay is in milliseconds; for example 250 gives a 250 ms interval. Changing
            // ActionDelay later replaces this value.
            timer.Interval = new TimeSpan(0,0,0,0, delay_ms);
            timer.Tick += (s,e) => Tick();
        }
        #endregion Constructors & Destructor

        #region Public Methods
        /// <summary>Starts the timer, restarting it if it is already running.</summary>
        public void Start()
        {
            // Stopping first makes a call while the timer is running reset the countdown, so the
            // action runs only one full delay after the last call.
            timer.Stop();  // to restart it
            timer.Start();
        }
        public void Stop()
        {
            timer.Stop();
        }
        #endregion // Public Methods

        #region Public Properties
        /// <summary>
        /// Property can modify the time delay of the timer
        ///  in <see cref="ActionTimer"/>.
        /// </summary>
        public TimeSpan ActionDelay
        {
            get { return timer.Interval; }
            set { timer.Interval = value; }
        }
        #endregion // Public Properties

        #region Private Methods
        /// <summary>
        /// Stops the timer and runs the action.
        /// </summary>
        private void Tick()
        {
            // Stopping before the action makes each Start yield at most one run, and the action
            // may call Start again to schedule another.
            timer.Stop();
            action();
        }
        #endregion Private Methods

    }
}
