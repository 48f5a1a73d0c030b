using System;
using System.Windows.Threading;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
    /// <summary>
    /// This class wraps a .Net DispatcherTimer so that it may be decoupled from any UI framework dependency. 
    /// You should only use this wrapper for Silverlight or WPF code.
    /// </summary>
    public class WrappedDispatcherTimer : Timer
    {
        /// <summary>
        /// Created on the constructing thread, so ticks are raised on that thread's dispatcher.
        /// </summary>
        private readonly DispatcherTimer timer;

        public WrappedDispatcherTimer()
        {
            timer = new DispatcherTimer();
        }

        public override TimeSpan Interval
        {
            get { return timer.Interval; }
            set { timer.Interval = value; }
        }

        public override void Stop()
        {
            timer.Stop();
        }

        public override void Start()
        {
            timer.Start();
        }

        /// <summary>
        /// Subscription goes straight to the inner timer, so a handler must be removed with the
        /// same delegate instance.
        /// </summary>
        protected override void AddTickHandler(EventHandler value)
        {
            timer.Tick += value;
        }

        protected override void RemoveTickHandler(EventHandler value)
        {
            timer.Tick -= value;
        }
    }
}
